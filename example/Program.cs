using System;
using System.Data.Common;
using Npgsql;
using Selbelor.ISOTool.Data.DataAdapters;
using Selbelor.ISOTool.DataAccessLayer;
using Selbelor.ISOTool.DataAccessLayer.Import;
using Selbelor.ISOTool.Model.DataObjects;

namespace Selbelor.ISOTool.Example
{
    /// <summary>
    /// Loads the adapters and the projects, prints the projects and, given a report's path,
    /// whether it parses.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The program, not the library, registers the provider that App.config names.
            DbProviderFactories.RegisterFactory("Npgsql", NpgsqlFactory.Instance);

            DataProvider.LoadAdapters();
            DataProvider.LoadProject(null);
            foreach (Project project in ProjectsAdapter.Projects.Values)
            {
                Console.WriteLine("Project " + project.Id + ": " + project.Name);
            }

            if (args.Length > 0)
            {
                Console.WriteLine("PDSReportReader.Parse(" + args[0] + "): " + PDSReportReader.Parse(args[0]));
            }
        }
    }
}
