/*
 * Plain holder of one bulk material row: decimal Id and Name.
 */
namespace Selbelor.ISOTool.Model.DataObjects
{
    public class BulkMaterial
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }
}
