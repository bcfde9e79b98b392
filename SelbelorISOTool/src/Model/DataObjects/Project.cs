/*
 * Plain holder of one project row: decimal Id and Name.
 */
namespace Selbelor.ISOTool.Model.DataObjects
{
    public class Project
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }
}
