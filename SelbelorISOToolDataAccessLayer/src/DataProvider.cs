using Selbelor.ISOTool.Data.DataAdapters;
using Selbelor.ISOTool.Data;

namespace Selbelor.ISOTool.DataAccessLayer
{
    /// <summary>
    /// Entry points for data access
    /// </summary>
    public class DataProvider
    {
        /// <summary>
        /// Creates a fresh adapter on each call, so nothing is kept between calls.
        /// </summary>
        public static void LoadAdapters()
        {
            MainAdapter mainAdapter = new MainAdapter();
            mainAdapter.LoadAdapters();
        }

        /// <summary>
        /// Loads the projects
        /// </summary>
        public static void LoadProject(object projectID)
        {
            // The projectID argument is not used; every project is loaded.
            ProjectsAdapter projectsAdapter = new ProjectsAdapter();
            
            projectsAdapter.Load();
        }
    }
}
