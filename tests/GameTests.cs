/*
 * Checks the game with xUnit by driving the scenes through Scenes, as Program does. Each test
 * writes players.xml for Anna and Ben into a new temporary folder and builds the profile screen;
 * most then have Ben open lesson 1 of category 2. Pairs finds matching cards by their tags, Play
 * taps through a lesson, and StoredAfterReload reads the saved record back. The scene, GameData
 * and Scenes.cards are static, so the tests rely on xUnit running one class's tests one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Builds the scenes with the example's Scenes and plays them through taps, as the program does.
public class GameTests {
    // Anna and Ben; Ben has `stored` moves in lesson 1 of category 2.
    static void Profiles (int stored) {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // {1} fills the first lesson of the second category: 0 for Anna, stored for Ben.
        string player = "<Player Name=\"{0}\"><category><Category lesson=\"0 0\" /><Category lesson=\"{1} 0\" /></category></Player>";
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "players.xml"),
            "<PlayerContainer><player>" + string.Format(player, "Anna", 0) + string.Format(player, "Ben", stored) + "</player></PlayerContainer>");
        Scenes.ProfileScreen();
    }

    static theGame BenStartsCategory2Lesson1 (int stored = 0) {
        Profiles(stored);
        Scenes.TapName(1);
        return Scenes.Lesson(1, 0);
    }

    static int StoredAfterReload () {
        // Awake replaces playerContainer from the file, so the value comes from what was saved,
        // not from memory.
        GameData.instance.gameObject.SendMessage("Awake");
        return GameData.playerContainer.player[1].category[1].lesson[0];
    }

    static int[][] Pairs () {
        // For j = 1..6, the cards whose tag is j; each test expects two.
        return Enumerable.Range(1, 6).Select(j => Enumerable.Range(0, 12).Where(c => Scenes.cards[c].tag == "" + j).ToArray()).ToArray();
    }

    // Misses `misses` times, then opens the six pairs; the last pair's zoom is still on.
    static void Play (int misses) {
        int[][] pairs = Pairs();
        // Misses tap the first card of pairs 1 and 2; with misses = 4 that is 8 taps, then 12 for
        // the pairs, 20 moves.
        foreach (int[] pair in Enumerable.Repeat(new[] { pairs[0][0], pairs[1][0] }, misses).Concat(pairs)) {
            Scenes.Run(80);
            Scenes.TapCard(pair[0]);
            Scenes.TapCard(pair[1]);
        }
    }

    [Fact]
    public void TappingANamePicksThatPlayerAndADragScrollsTheList () {
        Profiles(0);
        Scenes.TapName(1);
        Assert.Equal((1, "Ben"), (GameData.instance.id, GameData.instance.name));
        Scenes.TapName(0);
        Assert.Equal((0, "Anna"), (GameData.instance.id, GameData.instance.name));
        // A drag of one row (72 px) scrolls the list by a row, so the first row's place now holds
        // Ben.
        Scenes.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, Screen.height / 10) });
        Scenes.TapName(0);
        Assert.Equal((1, "Ben"), (GameData.instance.id, GameData.instance.name));
    }

    [Fact]
    public void StartDealsSixPairsOfTheLessonsWordsAndImages () {
        theGame game = BenStartsCategory2Lesson1();
        int[][] pairs = Pairs();
        for (int j = 1; j <= 6; j++) {
            Assert.Equal(2, pairs[j - 1].Length);
            foreach (int card in pairs[j - 1]) {
                Assert.Equal(GameData.words[1][0, j - 1], game.texts[card].text);
                Assert.Equal("l1" + j, GameObject.Find("Object/MyObj/Quad" + (card + 1)).renderer.material.mainTexture.name);
            }
        }
        Assert.Equal(("Lesson 1", "Ben"), (game.levelLabel.text, game.nameLabel.text));
    }

    [Fact]
    public void AMissFlipsBackAPairStaysOpenAndIgnoredTapsCountNoMove () {
        theGame game = BenStartsCategory2Lesson1();
        int[][] pairs = Pairs();
        Scenes.TapCard(pairs[0][0]);
        Scenes.TapCard(pairs[1][0]);
        Assert.True(Scenes.FaceUp(pairs[0][0]) && Scenes.FaceUp(pairs[1][0]));
        Scenes.Run(80);
        Assert.False(Scenes.FaceUp(pairs[0][0]) || Scenes.FaceUp(pairs[1][0]));
        Scenes.TapCard(pairs[0][0]);
        // The second tap on an open card counts no move, so this opens pair 1 with moves 3 and 4,
        // and the later taps on the open pair count none.
        Scenes.TapCard(pairs[0][0]);
        Scenes.TapCard(pairs[0][1]);
        Scenes.Run(80);
        Scenes.TapCard(pairs[0][0]);
        Scenes.TapCard(pairs[0][1]);
        Assert.True(Scenes.FaceUp(pairs[0][0]) && Scenes.FaceUp(pairs[0][1]));
        Assert.Equal((1, "Moves: 4"), (game.openPairs, game.countLabel.text));
    }

    /// <summary>
    /// Moves are 12 + 2 × misses: 12, 20 and 36; a stored 0 means not yet won and is replaced,
    /// otherwise the fewer moves are kept.
    /// </summary>
    [Theory]
    [InlineData(0, "3 stars", 14, 12)]
    [InlineData(4, "2 stars", 0, 20)]
    [InlineData(12, "1 star", 20, 20)]
    public void SixPairsOpenTheWinPanelWithTheirStarsAndKeepTheFewestMoves (int misses, string stars, int stored, int saved) {
        theGame game = BenStartsCategory2Lesson1(stored);
        Play(misses);
        Assert.False(game.winPanel.activeSelf);
        Scenes.Run(80);
        Assert.True(game.winPanel.activeSelf);
        Assert.Equal(("" + (12 + 2 * misses), stars), (game.movesLabel.text, game.starObject.sprite.name));
        Assert.Equal(saved, StoredAfterReload());
    }

    /// <summary>
    /// Play(0) makes 12 moves; stored 0 and 14 give 12, stored 10 stays.
    /// </summary>
    [Theory]
    [InlineData(0, 12)]
    [InlineData(14, 12)]
    [InlineData(10, 10)]
    public void ATapDuringTheLastZoomEndsTheLessonAndKeepsTheFewestMoves (int stored, int saved) {
        theGame game = BenStartsCategory2Lesson1(stored);
        Play(0);
        Scenes.TapCard(0);
        Assert.True(game.winPanel.activeSelf);
        Assert.Equal(saved, StoredAfterReload());
    }
}
