using System.Collections.Generic;
using System.Linq;
using App.Export;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The catalogue filled from RH.xml and RG.xml: LoadData fills it through CatalogStore, the
    /// catalogue pages and editors read it through DataRepository.
    /// </summary>
    public class CatalogStoreTests
    {
        [Fact]
        public void ListsLoadDataFillsAreTheOnesTheWindowsRead()
        {
            // LoadData's steps: a new context, fresh lists, then Add on each list's getter.
            CatalogStore.SetContext(new CatalogContext());
            CatalogStore.GetContext().SetFiles(new List<string>());
            CatalogStore.GetContext().SetProductGroups(new List<ProductGroupItem>());
            CatalogStore.GetContext().SetCatalogEntries(new List<CatalogEntry>());

            CatalogStore.GetContext().GetFiles().Add("Datei");
            CatalogStore.GetContext().GetProductGroups().Add(new ProductGroupItem { Produktgruppe = "PG", FX1 = "x" });
            CatalogStore.GetContext().GetCatalogEntries().Add(new CatalogEntry { Bezeichnung = "Funktion" });
            CatalogStore.GetContext().GetCostCenters().Add("K1");

            Assert.Equal(new[] { "Datei" }, DataRepository.uq().aqv());
            Assert.Equal(new[] { "Datei" }, DataRepository.GetInstance().GetFiles());
            Assert.Equal("PG", DataRepository.uq().gax().Single().Produktgruppe);
            Assert.Equal("Funktion", DataRepository.uq().gay().Single().Bezeichnung);
            Assert.Equal("Funktion", DataRepository.GetInstance().GetFunctionCatalog().Single().Bezeichnung);
            Assert.Equal(new[] { "K1" }, DataRepository.uq().gaw());

            // A new load starts from an empty catalogue.
            CatalogStore.SetContext(new CatalogContext());
            Assert.Empty(DataRepository.uq().gaw());
        }
    }
}
