/*
 * Saves and loads template favorites as XML strings in the persistent data store for the Templates
 * data type, under a key chosen by the caller, reading them back with lenient validation.
 */
using System.IO;
using System.Net;
using System.Text;
using Talrotro.OfficeTools.AppDataPersistence;


namespace Talrotro.OfficeTools.DataModel
{
    public class TemplateFavoritesWebServiceSerializer
    {
        /// <summary>
        /// Only WebException is caught, and it is wrapped in SmartTagRequestException; other
        /// failures propagate unchanged.
        /// </summary>
        public static void SerializedTemplateFavorites(string persistentDataKey, T_TemplateFavorites heirachy)
        {
            try
            {
                IPersistentData pd = PersistentData.Factory(AppDataId.DataId(AppDataId.DataType.Templates));

                pd[persistentDataKey] = TemplateFavoritesSerializer.SerializedTemplateFavorites(heirachy);
                pd.PersistToDatabase();
            }
            catch (WebException ex)
            {
                throw new SmartTagRequestException(@"Template Favorites (save) exception", ex);
            }
        }

        /// <summary>
        /// Nothing is wrapped here. It returns null when the stored value is null, and a non-string
        /// value throws InvalidCastException.
        /// </summary>
        public static T_TemplateFavorites DeserilializeTemplateFavorites(string persistentDataKey)
        {
            IPersistentData pd = PersistentData.Factory(AppDataId.DataId(AppDataId.DataType.Templates));

            string xmlString = (string)pd[persistentDataKey];
            if (xmlString == null)
            {
                return null;
            }
            return DeserilializeTemplateFavoritesXml(xmlString);
        }

        private static T_TemplateFavorites DeserilializeTemplateFavoritesXml(string xmlString)
        {
            // UTF-16 bytes match the utf-16 declaration that TemplateFavoritesSerializer writes.
            using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlString)))
            {
                return TemplateFavoritesSerializer.DeserilializeTemplateFavorites(stream, false);
            }
        }
    }    
}
