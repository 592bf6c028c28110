using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The collectible cards. The droppable cards come from Resources/Config/Cards.xml; how often the
/// player found each one is kept in a local file, "id=count" a line.
/// </summary>
public class CardsService
{
    private const string CardsConfig = "Config/Cards";

    public static CardsService Instance { get; private set; }

    private List<CardView> droppableCards = new List<CardView>();
    private Dictionary<string, int> foundCards = new Dictionary<string, int>();
    private bool mustSync;

    private CardsService(bool forceSync)
    {
        LoadDroppableCards();
        LoadLocalFile();
        mustSync = forceSync;
    }

    /// <summary>
    /// Starts the service for this user; forceSync makes the next Sync run even without local
    /// changes. The cards are kept on this device for whoever plays on it.
    /// </summary>
    public static void Init(UserInfo userInfo, bool forceSync)
    {
        Debug.Log("CardsService -> Init for " + (userInfo == null ? "nobody" : userInfo.UserName));
        Instance = new CardsService(forceSync);
    }

    private static string LocalFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "cards.txt"); }
    }

    public static void DeleteLocalFile()
    {
        if (File.Exists(LocalFilePath))
        {
            File.Delete(LocalFilePath);
        }
    }

    /// <summary>
    /// True when cards were found since the last sync.
    /// </summary>
    public bool MustSync()
    {
        return mustSync;
    }

    /// <summary>
    /// The cards live only on this device, so a sync just marks them synced.
    /// </summary>
    public void Sync(Action<bool> callback)
    {
        mustSync = false;
        callback(true);
    }

    /// <summary>
    /// Every droppable card with how often the player found it.
    /// </summary>
    public List<CardView> GetMyCards()
    {
        List<CardView> cards = new List<CardView>();
        for (int i = 0; i < droppableCards.Count; i++)
        {
            CardView card = droppableCards[i];
            int count;
            foundCards.TryGetValue(card.Id, out count);
            cards.Add(new CardView { Id = card.Id, Name = card.Name, Description = card.Description, FoundCount = count });
        }
        return cards;
    }

    /// <summary>
    /// Reads the droppable cards again, with the texts of the current language.
    /// </summary>
    public void LoadDroppableCards()
    {
        droppableCards = new List<CardView>();
        TextAsset textAsset = (TextAsset)Resources.Load(CardsConfig);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAsset.text);
        XmlNodeList cards = doc.GetElementsByTagName("card");
        for (int i = 0; i < cards.Count; i++)
        {
            string id = cards[i].Attributes["id"].Value;
            droppableCards.Add(new CardView
            {
                Id = id,
                Name = Translate("card." + id + ".name", cards[i].Attributes["name"].Value),
                Description = Translate("card." + id + ".description", cards[i].Attributes["description"].Value)
            });
        }
    }

    /// <summary>
    /// A new card to drop in the game, named "card_&lt;id&gt;", or null for an unknown id.
    /// </summary>
    public GameObject GetDroppableCard(string id)
    {
        if (FindCard(id) == null)
        {
            return null;
        }
        GameObject card = new GameObject("card_" + id);
        card.AddComponent<CardItem>().cardId = id;
        return card;
    }

    /// <summary>
    /// Counts the card as found once more and saves the local file.
    /// </summary>
    public void CardFound(string id)
    {
        int count;
        foundCards.TryGetValue(id, out count);
        foundCards[id] = count + 1;
        mustSync = true;
        SaveLocalFile();
        Debug.Log("CardsService -> card " + id + " found " + (count + 1) + " times");
    }

    private CardView FindCard(string id)
    {
        for (int i = 0; i < droppableCards.Count; i++)
        {
            if (droppableCards[i].Id == id)
            {
                return droppableCards[i];
            }
        }
        return null;
    }

    private static string Translate(string key, string fallback)
    {
        string text = I18N.Instance.Get(key);
        return text == key ? fallback : text;
    }

    private void LoadLocalFile()
    {
        foundCards = new Dictionary<string, int>();
        if (!File.Exists(LocalFilePath))
        {
            return;
        }
        string[] lines = File.ReadAllLines(LocalFilePath);
        for (int i = 0; i < lines.Length; i++)
        {
            string[] parts = lines[i].Split('=');
            int count;
            if (parts.Length == 2 && int.TryParse(parts[1], out count))
            {
                foundCards[parts[0].Trim()] = count;
            }
        }
    }

    private void SaveLocalFile()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, int> card in foundCards)
        {
            lines.Add(card.Key + "=" + card.Value);
        }
        File.WriteAllLines(LocalFilePath, lines);
    }
}
