/*
 * Plain holder of one classification row: decimal Id and Name.
 */
namespace Selbelor.ISOTool.Model.DataObjects
{
    public class Classification
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }
}
