/*
 * Wraps a FieldInfo as an IField so a favorite field can be handled wherever an IField is
 * expected. Only Description and Mnemonic read from the wrapped FieldInfo; every other member
 * returns a fixed default (zero, empty string, false, null, or true from IsMarketValid). Equality
 * and hashing both go by Mnemonic alone, so the wrapper matches any IField with the same mnemonic.
 */
using System;
using Talrotro.Api.FavoriteFieldsProxyService;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class FavoriteFieldInfoField : IField
    {
        /// <summary>
        /// Supplies Description and Mnemonic; the constructor stores whatever it is given without
        /// checking it.
        /// </summary>
        private FieldInfo _fieldInfo;

        public FavoriteFieldInfoField(FieldInfo fieldInfo)
        {
            _fieldInfo = fieldInfo;
        }

        public int ApiReferenceId
        {
            get { return 0; }
        }

        public string CategoryName
        {
            get { return "";}
        }

        public int DataType
        {
            get { return 0; }
        }

        public string Description
        {
            get { return _fieldInfo.description; }
        }

        public string ExtendedDescription
        {
            get { return ""; }
        }

        public FieldFunctionalApplicablilityMask FunctionalApplicability
        {
            get { return 0; }
        }

        public bool IsBidAskOnlyFiltered
        {
            get { return false; }
        }

        public bool IsTalrotroVWAP
        {
            get { return false; }
        }

        public bool IsBulkData
        {
            get { return false; }
        }

        public bool IsConditionCode
        {
            get { return false; }
        }

        public bool IsCustomVWAP
        {
            get { return false; }
        }

        public bool IsGreek
        {
            get { return false; }
        }

        public bool IsHeader
        {
            get { return false; }
        }

        public bool IsHistorical
        {
            get { return false; }
        }

        public bool IsIntraday
        {
            get { return false; }
        }

        public bool IsMarketDefinedVWAP
        {
            get { return false; }
        }

        public bool IsMarketDepth
        {
            get { return false; }
        }

        public bool IsObsolete
        {
            get { return false; }
        }

        public bool IsRealTime
        {
            get { return false; }
        }

        public bool IsStatic
        {
            get { return false; }
        }

        public FieldMarketApplicabilityMask MarketApplicability
        {
            get { return 0; }
        }

        public string Mnemonic
        {
            get { return _fieldInfo.mnemonic; }
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must test for null before iterating;
        /// the same holds for the three methods below.
        /// </summary>
        public short[] GetCategoryIds()
        {
            return null;
        }

        public string[] GetCategoryNames()
        {
            return null;
        }

        public string[] GetObsoleteMnemonics()
        {
            return null;
        }

        public IField[] GetOverrides()
        {
            return null;
        }

        /// <summary>
        /// Accepts every market mask, so filtering by market never drops a favorite field.
        /// </summary>
        public bool IsMarketValid(FieldMarketApplicabilityMask market)
        {
            return true;
        }

        /// <summary>
        /// Compares against any IField, not only this type, using an ordinal, case-sensitive match:
        /// "ABC" equals another field's "ABC" but not "abc".
        /// </summary>
        public override bool Equals(object obj)
        {
            IField other = obj as IField;
            return other != null && String.Equals(this.Mnemonic, other.Mnemonic, StringComparison.Ordinal);
        }

        /// <summary>
        /// String hashing is ordinal as well, so fields that Equals treats as equal get the same
        /// hash code and work as dictionary or set keys.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Mnemonic.GetHashCode();
        }
    }
}
