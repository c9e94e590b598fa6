/*
 * Holds favorite fields grouped by category name, each category being a FavoriteFieldsItem with a
 * list identifier and fields keyed by mnemonic. Every public method locks the one category
 * dictionary. Each method that changes the model then raises FavoriteFieldsStateChanged with
 * FavoriteFieldsModelEventArgs carrying the action, the category, the live item and the fields
 * affected. RegisterListIdentifier is the one change that raises no event. Category names are
 * dictionary keys, so a null name throws ArgumentNullException.
 */
using System.Collections.Generic;
using Talrotro.Api.FavoriteFieldsProxyService;
using System;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// The item passed here is the model's live object, not a snapshot, so a handler sees later
    /// changes to it.
    /// </summary>
    public class FavoriteFieldsModelEventArgs : EventArgs
    {
        private FavoriteFieldsModelAction _action;
        private string _categoryName;
        private List<FieldInfo> _updatedFields;
        private FavoriteFieldsItem _favoriteFieldsItem;
        /// <summary>
        /// Stays false unless set afterwards. Only AddCategory with a field list sets it to true,
        /// and AddField and AddFields copy the caller's flag; the other events keep it false.
        /// </summary>
        private bool _basServicePersist;

        public FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction action, string categoryName, FavoriteFieldsItem favoriteFieldsItem)
        {
            _action = action;
            _categoryName = categoryName;
            _favoriteFieldsItem = favoriteFieldsItem;
            _basServicePersist = false;
        }

        /// <summary>
        /// The three-argument constructor leaves UpdatedFields null, as in events from AddCategory
        /// with a list identifier and from RemoveCategory.
        /// </summary>
        public FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction action, string categoryName, FavoriteFieldsItem favoriteFieldsItem, List<FieldInfo> updatedFields)
            : this(action, categoryName, favoriteFieldsItem)
        {
            _updatedFields = updatedFields;
        }

        public FavoriteFieldsModelAction Action
        {
            get { return _action; }
        }
        public string CategoryName
        {
            get { return _categoryName; }
        }
        public FavoriteFieldsItem FavoriteFieldsItem
        {
            get { return _favoriteFieldsItem; }
        }
        public List<FieldInfo> UpdatedFields
        {
            get { return _updatedFields; }
        }
        public bool BASServicePersist
        {
            get { return _basServicePersist; }
            set {_basServicePersist = value;}
        }
    }

    /// <summary>
    /// Fields maps each mnemonic to its FieldInfo, so a category holds at most one field per
    /// mnemonic.
    /// </summary>
    public sealed class FavoriteFieldsItem
    {
        private string _listIdentifier;
        private Dictionary<string, FieldInfo> _fields;

        public FavoriteFieldsItem()
        {
            _fields = new Dictionary<string, FieldInfo>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two entries share a mnemonic, and a null list
        /// throws when the foreach starts.
        /// </summary>
        public FavoriteFieldsItem(string listIdentifier, List<FieldInfo> fields)
            : this()
        {
            _listIdentifier = listIdentifier;

            foreach (FieldInfo fieldInfo in fields)
            {
                _fields.Add(fieldInfo.mnemonic, fieldInfo);
            }
        }

        public string ListIdentifier
        {
           get {return _listIdentifier;}
           set {_listIdentifier = value;}
        }
        /// <summary>
        /// The model reads and changes this dictionary only while holding its own lock.
        /// </summary>
        public Dictionary<string, FieldInfo> Fields
        {
           get{return _fields;}
           set {_fields = value;}
        }
    }

    public sealed class FavoriteFieldsModel
    {
        public delegate void FavoriteFieldsModelHandler(Object sender, EventArgs e);
        public event FavoriteFieldsModelHandler FavoriteFieldsStateChanged;
        /// <summary>
        /// Also serves as the lock object for every public method.
        /// </summary>
        private Dictionary<string, FavoriteFieldsItem> _favoritesDictionary;

        public FavoriteFieldsModel()
        {
            _favoritesDictionary = new Dictionary<string, FavoriteFieldsItem>();
        }

        /// <summary>
        /// Returns false with no change and no event if the category exists. The item is stored
        /// only after the loop, so a duplicate mnemonic in fields throws ArgumentException and
        /// leaves the model unchanged. ListIdentifier stays null.
        /// </summary>
        public bool AddCategory(string categoryName, List<FieldInfo> fields)
        {
            lock (_favoritesDictionary)
            {

                FavoriteFieldsItem favoriteFieldsItem;

                if (!_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem = new FavoriteFieldsItem();
                    List<FieldInfo> updatedFields = new List<FieldInfo>();

                    foreach (FieldInfo fieldInfo in fields)
                    {
                        favoriteFieldsItem.Fields.Add(fieldInfo.mnemonic, fieldInfo);
                        updatedFields.Add(fieldInfo);
                    }

                    _favoritesDictionary[categoryName] = favoriteFieldsItem;

                    FavoriteFieldsModelEventArgs eventArgs = new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.AddCategory, categoryName, favoriteFieldsItem, updatedFields);
                    eventArgs.BASServicePersist = true;
                    FireUpdateModelEvent(eventArgs);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Creates the category if it is missing, or keeps the existing fields and overwrites only
        /// the identifier. It raises an AddCategory event in both cases, with no UpdatedFields.
        /// </summary>
        public void AddCategory(string categoryName, string listIdentifier)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;

                if (!_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem = new FavoriteFieldsItem();
                    _favoritesDictionary[categoryName] = favoriteFieldsItem;
                }

                favoriteFieldsItem.ListIdentifier = listIdentifier;

                FireUpdateModelEvent(new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.AddCategory, categoryName, favoriteFieldsItem));
            }
        }

        /// <summary>
        /// Copies the keys, so the list returned does not change when categories are added or
        /// removed later.
        /// </summary>
        public List<String> GetCategories()
        {
            lock (_favoritesDictionary)
            {
                List<String> returnValue = new List<String>();

                foreach (string key in _favoritesDictionary.Keys)
                {
                    returnValue.Add(key);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// A missing category is created silently, with no AddCategory event. A mnemonic that is
        /// already present is ignored and raises no event.
        /// </summary>
        public void AddField(string categoryName, FieldInfo field, bool basServicePersist)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;

                if (!_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem = new FavoriteFieldsItem();
                    _favoritesDictionary[categoryName] = favoriteFieldsItem;
                }

                if (!favoriteFieldsItem.Fields.ContainsKey(field.mnemonic))
                {
                    favoriteFieldsItem.Fields.Add(field.mnemonic, field);
                    List<FieldInfo> updatedFields = new List<FieldInfo>();
                    updatedFields.Add(field);

                    FavoriteFieldsModelEventArgs eventArgs = new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.AddField, categoryName, favoriteFieldsItem, updatedFields);
                    eventArgs.BASServicePersist = basServicePersist;
                    FireUpdateModelEvent(eventArgs);
                }
            }
        }

        /// <summary>
        /// Skips mnemonics already present, including repeats within fields. For example, if the
        /// category holds A and fields is [A, B, B], only B is added and UpdatedFields is [B]. The
        /// event is raised even when nothing was added, with an empty UpdatedFields.
        /// </summary>
        public void AddFields(string categoryName, List<FieldInfo> fields, bool basServicePersist)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;

                if (!_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem = new FavoriteFieldsItem();
                    _favoritesDictionary[categoryName] = favoriteFieldsItem;
                }

                List<FieldInfo> updatedFields = new List<FieldInfo>();

                foreach (FieldInfo field in fields)
                {
                    if (!favoriteFieldsItem.Fields.ContainsKey(field.mnemonic))
                    {
                        favoriteFieldsItem.Fields.Add(field.mnemonic, field);
                        updatedFields.Add(field);
                    }
                }

                FavoriteFieldsModelEventArgs eventArgs = new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.AddField, categoryName, favoriteFieldsItem, updatedFields);
                eventArgs.BASServicePersist = basServicePersist;
                FireUpdateModelEvent(eventArgs);
            }
        }

        /// <summary>
        /// Clearing Fields first empties the item for anyone still holding it. The event is raised
        /// whether or not the category existed; if it did not, FavoriteFieldsItem in the args is
        /// null.
        /// </summary>
        public void RemoveCategory(string categoryName)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;

                if (_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem.Fields.Clear();
                }

                _favoritesDictionary.Remove(categoryName);

                FireUpdateModelEvent(new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.RemoveCategory, categoryName, favoriteFieldsItem));
            }
        }

        /// <summary>
        /// Raises no event if the category or the mnemonic is missing. UpdatedFields holds the
        /// FieldInfo that was removed.
        /// </summary>
        public void RemoveField(string categoryName, string fieldMnemonic)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;
                FieldInfo fieldInfo;

                if (_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem) && favoriteFieldsItem.Fields.TryGetValue(fieldMnemonic, out fieldInfo))
                {
                    favoriteFieldsItem.Fields.Remove(fieldMnemonic);
                    List<FieldInfo> updatedFields = new List<FieldInfo>();
                    updatedFields.Add(fieldInfo);
                    FireUpdateModelEvent(new FavoriteFieldsModelEventArgs(FavoriteFieldsModelAction.RemoveField, categoryName, favoriteFieldsItem, updatedFields));
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown category and an empty list for a category that has no
        /// fields, so callers can tell the two apart.
        /// </summary>
        public List<string> GetFieldMnemonics(string categoryName)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;
                _favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem);
                if (favoriteFieldsItem == null)
                {
                    return null;
                }
                else
                {
                    return new List<string>(favoriteFieldsItem.Fields.Keys);
                }
            }
        }

        /// <summary>
        /// Returns the live item, so changes made through it bypass the lock and raise no event.
        /// </summary>
        public FavoriteFieldsItem GetFavoriteFieldsItem(string categoryName)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;
                _favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem);
                if (favoriteFieldsItem == null)
                {
                    return null;
                }
                else
                {
                    return favoriteFieldsItem;
                }
            }
        }



        /// <summary>
        /// Unlike AddCategory with a list identifier, this neither creates a category nor raises an
        /// event; it returns false if the category is unknown.
        /// </summary>
        public bool RegisterListIdentifier(string categoryName, string listIdentifier)
        {
            lock (_favoritesDictionary)
            {
                FavoriteFieldsItem favoriteFieldsItem;

                if (_favoritesDictionary.TryGetValue(categoryName, out favoriteFieldsItem))
                {
                    favoriteFieldsItem.ListIdentifier = listIdentifier;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread while the model lock is still held. A
        /// handler on that thread can call back into the model because the lock is reentrant, while
        /// other threads wait until every handler returns.
        /// </summary>
        private void FireUpdateModelEvent(EventArgs eventArgs)
        {
            if (FavoriteFieldsStateChanged != null)
            {
                FavoriteFieldsStateChanged(this, eventArgs);
            }
        } 
    }
}
