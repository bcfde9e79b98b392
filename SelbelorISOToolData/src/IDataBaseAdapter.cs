/*
 * Contract for adapters that reload their table and write pending changes back.
 */
namespace Selbelor.ISOTool.Data
{
    public interface IDataBaseAdapter
    {
        void Save();
        void Load();
    }
}
