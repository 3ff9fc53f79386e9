using System.Collections.Generic;
using Amazon.DynamoDBv2.DataModel;

/// <summary>
/// A player's record in the Users table.
/// </summary>
[DynamoDBTable("Users")]
public class User
{
    [DynamoDBHashKey]
    public string Email { get; set; }
    public string Name { get; set; }
    public int Money { get; set; }
    public int ReceivedLikes { get; set; }
    public int Avatar { get; set; }
    public int GamesPlayed { get; set; }
    public int GamesWon { get; set; }

    /// <summary>
    /// Card indexes per suit, keyed Clubs, Diamonds, Hearts and Spades.
    /// </summary>
    public Dictionary<string, HashSet<int>> CardsUnlocked { get; set; } = new Dictionary<string, HashSet<int>>();

    /// <summary>
    /// Names of the study materials opened.
    /// </summary>
    public HashSet<string> StudyContent { get; set; } = new HashSet<string>();
}
