/*
 * Saves and loads the smart tag menu as one XML string under the key SmartTagMenus in the
 * persistent data store for the SmartTag data type. Saving serializes with SmartTagMenuSerializer
 * and then calls PersistToDatabase. Loading parses the string with lenient validation.
 * WebException and IOException become SmartTagRequestException with the original as the inner
 * exception; other exceptions pass through unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using Talrotro.OfficeTools.AppDataPersistence;
using NLog;

namespace Talrotro.OfficeTools.DataModel
{
    public class SmartTagMenuWebServiceSerializer
    {
        private const string PERSISTENT_DATA_KEY = "SmartTagMenus";


        public static void SerializedSmartTagMenu(SmartTagMenu menu)
        {
            try
            {
                IPersistentData pd = PersistentData.Factory(AppDataId.DataId(AppDataId.DataType.SmartTag));

                pd[PERSISTENT_DATA_KEY] = SmartTagMenuSerializer.SerializedSmartTagMenu(menu);
                pd.PersistToDatabase();
            }
            catch (WebException ex)
            {
                throw new SmartTagRequestException(@"Smart tag (save) exception", ex);
            }
            catch (IOException ex)
            {
                throw new SmartTagRequestException(@"Smart tag (save to file) exception", ex); 
            }
        }

        /// <returns>deserialized menu, or null</returns>
        public static SmartTagMenu DeserilializeSmartTagMenu()
        {
            try
            {
                IPersistentData pd = PersistentData.Factory(AppDataId.DataId(AppDataId.DataType.SmartTag));

                // A stored value that is not a string throws InvalidCastException, which neither
                // catch block wraps.
                string xmlString = (string)pd[PERSISTENT_DATA_KEY];            
                if (xmlString == null)
                {
                    return null;
                }
                return DeserilializeSmartTagMenu(xmlString);

            }
            catch (WebException ex)
            {
                throw new SmartTagRequestException(@"Smart tag (load) exception", ex); 
            }
            catch (IOException ex)
            {
                throw new SmartTagRequestException(@"Smart tag (load from file) exception", ex);
            }
        }

        /// <summary>
        /// Encoding.Unicode gives UTF-16 little-endian bytes, matching the utf-16 declaration that
        /// SmartTagMenuSerializer writes. The false argument selects the lenient validation
        /// handler.
        /// </summary>
        private static SmartTagMenu DeserilializeSmartTagMenu(String xmlString)
        {
            using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlString)))
            {
                return SmartTagMenuSerializer.DeserilializeSmartTagMenu(stream, false);                
            }
        }

    }    
}
