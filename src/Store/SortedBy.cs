/*
 * Direction of a TickComparer order; Descending negates the ascending comparison.
 */
namespace Business.Store
{
    enum SortedBy
    {
        Ascending,
        Descending
    }
}
