/*
 * Compares ticks on one chosen field so that a sort can rank them: price percent or volume as
 * whole numbers, or value as a double. The sign of the result is flipped for descending order.
 * CompareBy and SortBy are set before sorting and default to price percent ascending.
 */
using System;
using System.Collections.Generic;
using Business.Interface;

namespace Business.Store
{
    /// <summary>
    /// Orders ticks by the field that CompareBy names; Descending puts the highest first.
    /// </summary>
    class TickComparer : IComparer<ITicks>
    {
        private ComparerTechnique m_CompareBy = ComparerTechnique.PricePercent;
        public ComparerTechnique CompareBy
        {
            get { return m_CompareBy; }
            set { m_CompareBy = value; }
        }

        private SortedBy m_SortBy = SortedBy.Ascending;
        public SortedBy SortBy
        {
            get { return m_SortBy; }
            set { m_SortBy = value; }
        }

        public int Compare(ITicks x, ITicks y)
        {
            int result;
            switch (m_CompareBy)
            {
                case ComparerTechnique.Volume:
                    result = ((Int64)x.Volume).CompareTo((Int64)y.Volume);
                    break;
                case ComparerTechnique.Value:
                    result = ((double)x.Value).CompareTo((double)y.Value);
                    break;
                // Covers PricePercent and any number outside the enum.
                default:
                    result = ((Int64)x.PricePercent).CompareTo((Int64)y.PricePercent);
                    break;
            }
            // Negation reverses the order: percents 500 and 200 compare as positive ascending and
            // negative descending, so 500 sorts first when descending.
            return m_SortBy == SortedBy.Descending ? -result : result;
        }
    }
}
