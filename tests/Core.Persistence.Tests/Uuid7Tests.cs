/*
 * Checks that Uuid7ValueGenerator yields version 7 values whose sort order follows creation order.
 */
using Core.Persistence.ValueConverters;

namespace Core.Persistence.Tests;

public class Uuid7Tests
{
    [Fact]
    public void GeneratedValuesAreVersion7AndSortInTheOrderTheyWereMade()
    {
        var generator = new Uuid7ValueGenerator();
        var values = new List<Guid>();
        for (var i = 0; i < 3; i++)
        {
            values.Add(generator.Next(null!).Value);
            // With two milliseconds between calls, each value gets a later timestamp.
            Thread.Sleep(2);
        }

        Assert.All(values, value => Assert.Equal(7, value.Version));
        Assert.Equal(values, values.Order());
    }
}
