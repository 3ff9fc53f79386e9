using System.Collections.Generic;
using Amazon.DynamoDBv2.DataModel;

/// <summary>
/// A hand's score, saved in the Ranks table after the vote.
/// </summary>
[DynamoDBTable("Ranks")]
public class Rank
{
    [DynamoDBHashKey]
    public string ID { get; set; }
    public string Name { get; set; }
    public int Points { get; set; }
    public int Likes { get; set; }
    public int avatar { get; set; }

    /// <summary>
    /// Whether this side of the vote is the person's seat.
    /// </summary>
    public bool isPlayer { get; set; }

    public Dictionary<string, List<int>> CardsUsed { get; set; } = new Dictionary<string, List<int>>()
    {
        { "Hearts", new List<int>() },
        { "Diamonds", new List<int>() },
        { "Clubs", new List<int>() },
        { "Spades", new List<int>() }
    };
}
