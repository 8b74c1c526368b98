// The host's part: starts a new game, creates the script from the game's folder (the working folder), then
// delivers each typed key (F7, Up, Down, Return, Back) and prints the player's state.
using System;
using System.Linq;
using System.Windows.Forms;
using GTA;

static class Program
{
    static void Main()
    {
        Game.Start();
        var script = new SimplePoliceMenu();
        Console.WriteLine("Type a key's name a line (F7, Up, Down, Return, Back); an empty line ends.");
        string line;
        while (!string.IsNullOrEmpty(line = Console.ReadLine()?.Trim()))
        {
            if (!Enum.TryParse(line, true, out Keys key))
            {
                Console.WriteLine("Not a key: " + line);
                continue;
            }
            script.DeliverKey(key);
            var ped = Game.Player.Character;
            var vehicle = ped.CurrentVehicle == null ? "none" : $"{ped.CurrentVehicle.Model} at {ped.CurrentVehicle.Position}, seat {ped.SeatIndex}";
            var weapons = string.Join(", ", ped.Weapons.Ammo.Select(w => $"{w.Key} {w.Value}"));
            Console.WriteLine($"State: model {ped.Model}; vehicle {vehicle}; armour {ped.Armor}; bloodied {ped.Bloodied}; " +
                $"in hand {ped.Weapons.Current}; weapons [{weapons}]; animation {ped.Task.Animation ?? "none"}; waypoint {World.Waypoint?.ToString() ?? "none"}");
        }
    }
}
