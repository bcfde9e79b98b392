/*
 * Builds the five table adapters in turn, so each connects, reads its table and saves once. Their
 * static dictionaries outlive the discarded instances. If one constructor throws, the later
 * adapters are not built, and the error is logged instead of rethrown.
 */
using System;
using Selbelor.ISOTool.Data.DataAdapters;
namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class MainAdapter
    {
        public void LoadAdapters()
        {
            LogClass.Instance.Trace("Entering the LoadAdapters method.");
            try
            {
                BulkMaterialAdapter bulkMaterialAdapter = new BulkMaterialAdapter();
                ClassificationAdapter classificationAdapter = new ClassificationAdapter();
                ColorAdapter colorAdapter = new ColorAdapter();
                EstimatesAdapter estimatesAdapter = new EstimatesAdapter();
                ProjectsAdapter projectsAdapter = new ProjectsAdapter();
                
                LogClass.Instance.Trace("Leaving the LoadAdapters method without errors.");
                
            }
            catch(Exception exc)
            {
                // Only the message is logged, and the caller is not told that loading stopped.
                LogClass.Instance.Error("Leaving the LoadAdapters method with error: ", exc.Message);
            }
        }
    }
}
