/*
 * Checks each data adapter against the live test database: New then Save must write one row, and
 * Load must put it into the adapter's static collection under the expected key. The constructor
 * empties every table through Database.Reset, and the assembly attribute turns off parallel runs,
 * because all tests share one database and the adapters' static collections. Further tests cover
 * where New takes its ID from and that loading the same rows twice leaves no duplicate entry.
 */
using Selbelor.ISOTool.Data.DataAdapters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selbelor.ISOTool.Tests
{
    public class AdapterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this reset runs before every test.
        /// </summary>
        public AdapterTests()
        {
            Database.Reset();
        }

        [Fact]
        public void ProjectsAdapterSavesANewRowAndLoadsIt()
        {
            ProjectsAdapter adapter = new ProjectsAdapter();
            // The order New, Save, Load is what each of these tests covers: the row must reach the
            // table and then come back through Load.
            adapter.New();
            adapter.Save();
            adapter.Load();

            Assert.Equal(1, Database.Count("Projects"));
            // On an empty table the expected first ID is 1, and TestP is the name the test expects
            // New to give the row; the collection is read here with the string key "1".
            Assert.Equal("TestP", ProjectsAdapter.Projects["1"].Name);
        }

        [Fact]
        public void BulkMaterialAdapterSavesANewRowAndLoadsIt()
        {
            BulkMaterialAdapter adapter = new BulkMaterialAdapter();
            adapter.New();
            adapter.Save();
            adapter.Load();

            Assert.Equal(1, Database.Count("BulkMaterial"));
            Assert.Equal("TestP", BulkMaterialAdapter.BulkMaterials["1"].Name);
        }

        [Fact]
        public void ClassificationAdapterSavesANewRowAndLoadsIt()
        {
            ClassificationAdapter adapter = new ClassificationAdapter();
            adapter.New();
            adapter.Save();
            adapter.Load();

            Assert.Equal(1, Database.Count("Classification"));
            Assert.Equal("TestP", ClassificationAdapter.Classifications["1"].Name);
        }

        [Fact]
        public void EstimatesAdapterSavesANewRowAndLoadsIt()
        {
            EstimatesAdapter adapter = new EstimatesAdapter();
            adapter.New();
            adapter.Save();
            adapter.Load();

            Assert.Equal(1, Database.Count("Estimates"));
            // Estimates carry no name, so the loaded Id is what gets checked.
            Assert.Equal(1m, EstimatesAdapter.Estimates["1"].Id);
        }

        [Fact]
        public void ColorAdapterSavesANewRowAndLoadsIt()
        {
            // New() sets no text, and LoadColors needs it, so the row that Load reads is a whole one.
            Database.Execute("INSERT INTO dbo.Colors (\"ID_Color\", \"ColorCode\", \"Description\") VALUES ($1, $2, $3)", 5m, "RAL3000", "Red");
            ColorAdapter adapter = new ColorAdapter();
            adapter.Load();
            // Unlike the other collections in these tests, Colors is read with the decimal key 5m.
            Assert.Equal("RAL3000", ColorAdapter.Colors[5m].ColorCode);

            adapter.New();
            adapter.Save();
            // The row inserted above plus the one Save writes make 2.
            Assert.Equal(2, Database.Count("Colors"));
        }

        [Fact]
        public void NewTakesTheIdAfterTheHighestOne()
        {
            // Row 1 is gone, so the one row left has ID 2, and the row count would give 2 again.
            foreach (string table in new[] { "Projects", "BulkMaterial", "Classification" })
            {
                // Projects, BulkMaterial and Classification take an ID then a name; Estimates,
                // below, takes only an ID.
                Database.Execute("INSERT INTO dbo." + table + " VALUES ($1, $2)", 2m, "Kept");
            }
            Database.Execute("INSERT INTO dbo.Estimates VALUES ($1)", 2m);
            ProjectsAdapter projects = new ProjectsAdapter();
            BulkMaterialAdapter bulkMaterials = new BulkMaterialAdapter();
            ClassificationAdapter classifications = new ClassificationAdapter();
            EstimatesAdapter estimates = new EstimatesAdapter();
            projects.New();
            projects.Save();
            bulkMaterials.New();
            bulkMaterials.Save();
            classifications.New();
            classifications.Save();
            estimates.New();
            estimates.Save();
            projects.Load();
            bulkMaterials.Load();
            classifications.Load();
            estimates.Load();

            // Key 3 shows New took the highest ID plus one, 2 + 1, in all four tables.
            Assert.Equal("TestP", ProjectsAdapter.Projects["3"].Name);
            Assert.Equal("TestP", BulkMaterialAdapter.BulkMaterials["3"].Name);
            Assert.Equal("TestP", ClassificationAdapter.Classifications["3"].Name);
            Assert.Equal(3m, EstimatesAdapter.Estimates["3"].Id);
        }

        [Fact]
        public void ASecondLoadAddsNoEntries()
        {
            Database.Execute("INSERT INTO dbo.Classification VALUES ($1, $2)", 1m, "Pipe");
            ClassificationAdapter adapter = new ClassificationAdapter();
            adapter.Load();
            adapter.Load();

            // One entry after two loads of one row shows the repeated row did not add a second
            // entry.
            Assert.Single(ClassificationAdapter.Classifications);
        }
    }
}
