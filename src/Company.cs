using System.Collections.Generic;
using Amazon.DynamoDBv2.DataModel;

/// <summary>
/// A company's deck: suit names, card texts, study material and challenge questions.
/// </summary>
[DynamoDBTable("Companies")]
public class Company
{
    [DynamoDBHashKey]
    public int ID { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Suit names keyed Clubs, Diamond, Hearts and Spades.
    /// </summary>
    public Dictionary<string, string> Suits { get; set; }

    /// <summary>
    /// 52 entries with Title and Text, in blocks of 13: clubs, diamonds, hearts, spades.
    /// </summary>
    public List<Dictionary<string, string>> CardText { get; set; }

    /// <summary>
    /// Entries with Name, Chips, URL and ThumbURL.
    /// </summary>
    public List<Dictionary<string, string>> ReadStudy { get; set; }
    public List<Dictionary<string, string>> VideoStudy { get; set; }
    public List<string> Questions { get; set; }
}
