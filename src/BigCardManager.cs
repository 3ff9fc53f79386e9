/*
 * Builds the 52 large card objects in each Awake and later fills their faces with a company's
 * texts. PreCreateCards makes the cards suit by suit in enum order, clones the prefab named after
 * each value, applies the suit's material and places each suit in its own row. DataLoaded runs
 * when DatabaseManager reports that company data has loaded, and writes each card's suit title,
 * card title and text through its CardText component. Lookups by suit or value go through the
 * static list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BigCardManager : MonoBehaviour
{
    public static BigCardManager Instance;

    public GameObject cardHolder;
    public List<GameObject> cardPrefabs = new List<GameObject>();
    public List<CardRenderData> cardRenderData = new List<CardRenderData>();

    /// <summary>
    /// Static, and PreCreateCards refills it in every Awake with the new instance's 52 cards.
    /// </summary>
    [Header("Cards")]
    public static List<Card> bigCardsList = new List<Card>();

    /// <summary>
    /// Set to the same list object as the static bigCardsList, not to a copy.
    /// </summary>
    public List<Card> test_bigCardsList = new List<Card>();

    void Awake()
    {
        Instance = this;

        PreCreateCards();
    }

    // Use this for initialization
    void Start ()
    {
        // Subscribing in Start needs DatabaseManager.Instance to be assigned already.
        DatabaseManager.Instance.OnCompaniesDataLoaded.AddListener(DataLoaded);
    }


    void PreCreateCards()
    {
        bigCardsList.Clear();
        // Cards are built suit by suit: indexes 0–12 hold suit 0, 13–25 hold suit 1, and so on,
        // with values in CardType order.
        for (int s = 0; s < 4; s++)
        {
            for (int c = 0; c < 13; c++)
            {
                var card = new Card((CardType)c, (SuitType)s);
                bigCardsList.Add(card);
            }
        }

        int currentYOffset = -5;
        for (int i = 0; i < bigCardsList.Count; i++)
        {
            // Each new suit starts 10 units lower: suit 0 sits at y -15 and suit 1 at -25, down to
            // -45.
            if (i % 13 == 0)
            {
                currentYOffset += -10;
            }

            var card = bigCardsList[i];

            //Instiantiate card item
            card.gameObject = Instantiate(cardPrefabs.Find(x => x.name == string.Format("Carta_Grande_{0}", card.Value.ToString())));
            card.gameObject.GetComponent<MeshRenderer>().material = cardRenderData.Find(x => x.suit == card.Suit).material;
            card.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        
            //Reposition card object
            Vector3 pos = card.gameObject.transform.position;
            pos.y = currentYOffset;
            pos.x = pos.x + 50;
            card.gameObject.transform.position = pos;
            card.gameObject.transform.parent = cardHolder.transform;
        }
        test_bigCardsList = bigCardsList;
    }

    /// <summary>
    /// Obtém os cartões do naipe desejado
    /// </summary>
    /// <param name="suitType"></param>
    /// <returns></returns>
    public List<Card> GetCardsOfSuit(SuitType suitType)
    {
        return bigCardsList.FindAll(x => x.Suit == suitType);
    }

    /// <summary>
    /// Obtém o cartão do naipe e valor desejados
    /// </summary>
    /// <param name="suitType"></param>
    /// <param name="cardType"></param>
    /// <returns></returns>
    public Card GetCard(SuitType suitType, CardType cardType)
    {
        // Returns null when no card matches.
        return bigCardsList.Find(x => x.Suit == suitType && x.Value == cardType);
    }


    public void DataLoaded(Company company)
    {
        SetClubs(company);
        SetHearts(company);
        SetDiamonds(company);
        SetSpades(company);
    }

    void SetClubs(Company company)
    {
        // CardText is read in blocks of 13: clubs from 0, diamonds from 13, hearts from 26 and
        // spades from 39, each in the card list's value order. The company data therefore needs at
        // least 52 entries, each with Title and Text keys.
        string suitTitle = company.Suits["Clubs"];
        int currentIndex = 0;

        for (int i = 0; i < bigCardsList.Count; i++)
        {
            if(bigCardsList[i].Suit == SuitType.Club) {
                Dictionary<string, string> currentCard = company.CardText[currentIndex];
                bigCardsList[i].gameObject.GetComponent<CardText>().SetTexts(suitTitle, currentCard["Title"], currentCard["Text"]);
                currentIndex++;
            }
        }
    }

    void SetHearts(Company company)
    {
        string suitTitle = company.Suits["Hearts"];
        int currentIndex = 26;

        for (int i = 0; i < bigCardsList.Count; i++)
        {
            if(bigCardsList[i].Suit == SuitType.Heart) {
                Dictionary<string, string> currentCard = company.CardText[currentIndex];
                bigCardsList[i].gameObject.GetComponent<CardText>().SetTexts(suitTitle, currentCard["Title"], currentCard["Text"]);
                currentIndex++;
            }
        }
    }

    void SetDiamonds(Company company)
    {
        // Looked up under the key Diamond, while the other suits use plural keys.
        string suitTitle = company.Suits["Diamond"];
        int currentIndex = 13;

        for (int i = 0; i < bigCardsList.Count; i++)
        {
            if(bigCardsList[i].Suit == SuitType.Diamond) {
                Dictionary<string, string> currentCard = company.CardText[currentIndex];
                bigCardsList[i].gameObject.GetComponent<CardText>().SetTexts(suitTitle, currentCard["Title"], currentCard["Text"]);
                currentIndex++;
            }
        }
    }

    void SetSpades(Company company)
    {
        string suitTitle = company.Suits["Spades"];
        int currentIndex = 39;

        for (int i = 0; i < bigCardsList.Count; i++)
        {
            if(bigCardsList[i].Suit == SuitType.Spade) {
                Dictionary<string, string> currentCard = company.CardText[currentIndex];
                bigCardsList[i].gameObject.GetComponent<CardText>().SetTexts(suitTitle, currentCard["Title"], currentCard["Text"]);
                currentIndex++;
            }
        }
    }

}
