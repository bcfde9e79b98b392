/*
 * Plain holder of one color row: decimal Id, code and description.
 */
namespace Selbelor.ISOTool.Model.DataObjects
{
    public class Color
    {
        public decimal Id { get; set; }
        public string ColorCode { get; set; }
        public string Description { get; set; }
    }
}
