/*
 * Checks that FileContent.SetValue takes a numeric code or a field name, and that blank or wrongly
 * shaped input leaves the earlier value in place.
 */
using System;
using Xunit;

namespace BarcodeDuplicator.Tests
{
    public class FileContentTests
    {
        [Fact]
        public void SetValueTakesCodesAndNamesAndKeepsValuesOnBlankOrMalformedInput()
        {
            TestConfig.Load();
            var content = new FileContent();
            content.SetValue("3101", "Meier");
            content.SetValue("Firstname", "Eva");
            content.SetValue("3101", " ");
            content.SetValue("3103", "24121980");
            // Not in the ddMMyyyy shape, so Birthday stays 24 December.
            content.SetValue("Birthday", "1980-12-25");

            Assert.Equal("Meier", content.Surname);
            Assert.Equal("Eva", content.Firstname);
            Assert.Equal(new DateTime(1980, 12, 24), content.Birthday);
        }
    }
}
