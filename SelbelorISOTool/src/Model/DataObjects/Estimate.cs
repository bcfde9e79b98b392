/*
 * Plain holder of one estimate row, which has only a decimal Id.
 */
namespace Selbelor.ISOTool.Model.DataObjects
{
    public class Estimate
    {
        public decimal Id { get; set; }
    }
}
