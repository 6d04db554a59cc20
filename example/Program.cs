/*
 * Plays a lesson at the console. It builds the profile screen, lists the saved players from 1 and
 * clicks the one typed. It then opens the lesson named by the two arguments and reads card numbers
 * until the win panel shows, printing the face-up words and the move label after each.
 */
using System;
using UnityEngine;

// Usage: dotnet run --project example -- CATEGORY LESSON (both from 1); then type the number of a profile, then card numbers.
public static class Program {
    public static void Main (string[] args) {
        Scenes.ProfileScreen();
        int n = 0;
        foreach (GameData.Player player in GameData.playerContainer.player) Console.WriteLine(++n + ". " + player.Name);
        Console.Write("Profile: ");
        Scenes.TapName(int.Parse(Console.ReadLine()) - 1);
        theGame game = Scenes.Lesson(int.Parse(args[0]) - 1, int.Parse(args[1]) - 1);
        Console.WriteLine(game.nameLabel.text + ", " + game.levelLabel.text);
        while (!game.winPanel.activeSelf) {
            Console.Write("Card (1-12): ");
            string line = Console.ReadLine();
            if (line == null) return;
            Scenes.TapCard(int.Parse(line) - 1);
            for (int card = 0; card < 12; card++)
                if (Scenes.FaceUp(card)) Console.Write((card + 1) + ":" + game.texts[card].text + " ");
            Console.WriteLine("| " + game.countLabel.text);
            // Eighty frames let a missed pair turn back, as the tests check, before the next
            // number is read.
            Scenes.Run(80);
        }
        Console.WriteLine("Won! Moves: " + game.movesLabel.text + ", time: " + game.timeLabel.text + ", " + game.starObject.sprite.name);
    }
}
