/*
 * Checks rules that need no scene: the level count for an unknown building kind, food search and
 * lookup over a small table, and the Useful helpers against fixed results.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on that need no scene.</summary>
public class RuleTests
{
    [Fact]
    public void GetLevelsGivesNoLevelsForAnUnknownKind()
    {
        Assert.Equal(0, Build.GetLevels(100, 5));
    }

    /// <summary>
    /// Replaces the shared food table with three known rows, so each test starts from the same data
    /// whatever ran before it.
    /// </summary>
    static void Table()
    {
        CSVReader.data = new List<Food>
        {
            new Food { name = "Walnuss", ls = 38100 },
            new Food { name = "Haselnuss", ls = 7800 },
            new Food { name = "Leinoel", ls = 14000 },
        };
    }

    [Fact]
    public void SearchFoodMatchesPartsOfNamesInAnyCase()
    {
        Table();
        // The search is a substring match in any case and keeps table order: NUSS gives Walnuss
        // and then Haselnuss, and an empty query matches all three rows.
        Assert.Equal(new[] { "Walnuss", "Haselnuss" }, System.Array.ConvertAll(Database.searchFood("NUSS"), f => f.name));
        Assert.Single(Database.searchFood("leinoel"));
        Assert.Equal(3, Database.searchFood("").Length);
        Assert.Empty(Database.searchFood("Pizza"));
    }

    [Fact]
    public void GetFoodFindsTheExactNameOrNothing()
    {
        Table();
        Assert.Equal(14000, Database.getFood("Leinoel").ls);
        // Lookup by name is exact, so the lower-case spelling finds nothing, and lookup by number
        // uses the table index, so 1 gives the second row.
        Assert.Null(Database.getFood("leinoel"));
        Assert.Equal("Haselnuss", Database.getFood(1).name);
    }

    [Fact]
    public void UsefulHelpersGiveWhatTheirCommentsState()
    {
        Assert.Equal(0f, Useful.GetAngle(new Vector2(0, 0), new Vector2(0, -250)));
        Assert.Equal(-45f, Useful.GetAngle(new Vector2(1, 1), new Vector2(0, 0)), 3);
        Assert.Equal(-45f, Useful.GetAngle(new Vector2(-1, -1), new Vector2(0, 0)), 3);
        Assert.Equal(-90f, Useful.GetAngle(new Vector2(1, 0), new Vector2(0, 0)), 3);
        Assert.Equal("ab   ", Useful.adaptLengthString("ab", 5));
        Assert.Equal("abcdef", Useful.adaptLengthString("abcdef", 3));
        Assert.True(Useful.isInside(new Vector2(0, 0), new Vector2(2, 2), new Vector2(1, 1)));
        Assert.False(Useful.isInside(new Vector2(0, 0), new Vector2(2, 2), new Vector2(2, 1)));
        Assert.False(Useful.Toggle(true));
        Assert.True(Useful.Toggle(false));
    }
}
