// Stand-in for the maker's RENBEMEX.OMS library (namespace RENBEMEX.OMS.DataTypes): the value types
// that src/ uses, each a number with implicit conversions to and from it, so that == and the
// comparisons work on the value.
using System;

namespace RENBEMEX.OMS.DataTypes
{
    /// <summary>
    /// A price as a 64-bit whole number.
    /// </summary>
    [Serializable]
    public struct OMSPrice
    {
        private long m_Value;

        public OMSPrice(long value)
        {
            m_Value = value;
        }

        public static OMSPrice Parse(string text)
        {
            return new OMSPrice(long.Parse(text));
        }

        public static implicit operator OMSPrice(long value) { return new OMSPrice(value); }
        public static implicit operator long(OMSPrice price) { return price.m_Value; }

        public override string ToString() { return m_Value.ToString(); }
    }

    /// <summary>
    /// A quantity as a 64-bit whole number.
    /// </summary>
    [Serializable]
    public struct OMSQuantity
    {
        private long m_Value;

        public OMSQuantity(long value)
        {
            m_Value = value;
        }

        public static implicit operator OMSQuantity(long value) { return new OMSQuantity(value); }
        public static implicit operator long(OMSQuantity quantity) { return quantity.m_Value; }

        public override string ToString() { return m_Value.ToString(); }
    }

    /// <summary>
    /// A traded value as a double.
    /// </summary>
    [Serializable]
    public struct OMSValue
    {
        private double m_Value;

        public OMSValue(double value)
        {
            m_Value = value;
        }

        public static implicit operator OMSValue(double value) { return new OMSValue(value); }
        public static implicit operator double(OMSValue value) { return value.m_Value; }

        public override string ToString() { return m_Value.ToString(); }
    }

    /// <summary>
    /// An instrument token as an int.
    /// </summary>
    [Serializable]
    public struct OMSAssetID
    {
        private int m_Value;

        public OMSAssetID(int value)
        {
            m_Value = value;
        }

        public static OMSAssetID Parse(string text)
        {
            return new OMSAssetID(int.Parse(text));
        }

        public static implicit operator OMSAssetID(int value) { return new OMSAssetID(value); }
        public static implicit operator int(OMSAssetID id) { return id.m_Value; }

        public override string ToString() { return m_Value.ToString(); }
    }
}
