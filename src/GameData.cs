/*
 * Keeps the saved players and the lesson being played. Awake registers the component as instance
 * and loads PlayerContainer from players.xml with XmlSerializer, or starts an empty list when
 * there is no file. Save writes the whole container back over that file. words holds two
 * categories of two lessons, six words each.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class GameData : MonoBehaviour {
    public static GameData instance;
    public static PlayerContainer playerContainer;
    public int id = -1;
    public int category;
    public int level;

    // words[category][lesson, 0..5]: the six words of each lesson
    public static string[][,] words = {
        new string[,] { { "cat", "dog", "cow", "pig", "duck", "horse" }, { "sheep", "goat", "lion", "bear", "fox", "frog" } },
        new string[,] { { "apple", "pear", "plum", "grape", "lemon", "peach" }, { "banana", "cherry", "mango", "melon", "orange", "kiwi" } }
    };

    public class Category {
        /// <summary>
        /// As an XmlAttribute the array is one space-separated value, as in lesson="14 0".
        /// </summary>
        [XmlAttribute] public int[] lesson; // the fewest moves of each lesson, 0 until it is won
    }

    public class Player {
        [XmlAttribute] public string Name;
        public Category[] category;
    }

    public class PlayerContainer {
        public List<Player> player = new List<Player>();

        public void Save () {
            using (FileStream stream = File.Create(file))
                serializer.Serialize(stream, this);
        }
    }

    /// <summary>
    /// Built on each use, so setting persistentDataPath first, as the tests do, moves both loading
    /// and saving.
    /// </summary>
    static string file { get { return Path.Combine(Application.persistentDataPath, "players.xml"); } }
    static XmlSerializer serializer = new XmlSerializer(typeof(PlayerContainer));

    void Awake () {
        instance = this;
        playerContainer = new PlayerContainer();
        if (File.Exists(file))
            using (FileStream stream = File.OpenRead(file))
                playerContainer = (PlayerContainer)serializer.Deserialize(stream);
    }
}
