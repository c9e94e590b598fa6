// Stand-in for the add-in's app-data service: replaces AppDataId, IPersistentData and
// PersistentData, keeping the data in local files, one folder per data id and one file per key.
using System;
using System.Collections.Generic;
using System.IO;

namespace Talrotro.OfficeTools.AppDataPersistence
{
    public static class AppDataId
    {
        public enum DataType
        {
            SmartTag,
            Templates
        }

        public static string DataId(DataType dataType)
        {
            return dataType.ToString();
        }
    }

    public interface IPersistentData
    {
        object this[string key] { get; set; }
        void PersistToDatabase();
    }

    public class PersistentData : IPersistentData
    {
        private static string _folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Talrotro", "AppData");
        private readonly string _dataFolder;
        private readonly Dictionary<string, string> _staged = new Dictionary<string, string>();

        private PersistentData(string dataId)
        {
            _dataFolder = Path.Combine(_folder, dataId);
        }

        /// <summary>
        /// The root folder of the saved data.
        /// </summary>
        public static string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public static IPersistentData Factory(string dataId)
        {
            return new PersistentData(dataId);
        }

        /// <summary>
        /// Setting stages the value; reading gives the staged value, else the saved one, else null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                string value;
                if (_staged.TryGetValue(key, out value))
                {
                    return value;
                }
                string path = Path.Combine(_dataFolder, key);
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
            set { _staged[key] = (string)value; }
        }

        public void PersistToDatabase()
        {
            Directory.CreateDirectory(_dataFolder);
            foreach (KeyValuePair<string, string> entry in _staged)
            {
                File.WriteAllText(Path.Combine(_dataFolder, entry.Key), entry.Value);
            }
        }
    }
}
