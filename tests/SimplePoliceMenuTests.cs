using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;
using Xunit;
using static System.Windows.Forms.Keys;

// Each test starts a new game, creates the script as the host does, delivers keys and reads the game's state.
// Main menu: Player Models, Vehicle Spawning, Weapons, Credits Section, Options, Animations.
public class SimplePoliceMenuTests
{
    private readonly SimplePoliceMenu _script;

    private static Ped Ped => Game.Player.Character;

    public SimplePoliceMenuTests()
    {
        Game.Start();
        _script = new SimplePoliceMenu();
    }

    private void Press(params Keys[] keys) => Press(_script, keys);

    private static void Press(Script script, params Keys[] keys)
    {
        foreach (var key in keys) script.DeliverKey(key);
    }

    private static string ModelAfterOpeningWith(Keys openKey)
    {
        Game.Start();
        Press(new SimplePoliceMenu(), openKey, Return, Return);
        return Ped.Model;
    }

    [Fact]
    public void OpenKeyComesFromTheIni_F7WhenTheFileIsMissingOrTheValueIsNoKey()
    {
        Assert.False(File.Exists(@"scripts/SimplePoliceMenu.ini"));
        Assert.Equal("S_M_Y_COP_01", ModelAfterOpeningWith(F7));
        Directory.CreateDirectory("scripts");
        try
        {
            File.WriteAllText(@"scripts/SimplePoliceMenu.ini", "[Options]\nOpenMenu=F9\n");
            Assert.Equal("player_zero", ModelAfterOpeningWith(F7));
            Assert.Equal("S_M_Y_COP_01", ModelAfterOpeningWith(F9));
            File.WriteAllText(@"scripts/SimplePoliceMenu.ini", "[Options]\nOpenMenu=NoKey\n");
            Assert.Equal("S_M_Y_COP_01", ModelAfterOpeningWith(F7));
        }
        finally
        {
            File.Delete(@"scripts/SimplePoliceMenu.ini");
        }
    }

    [Fact]
    public void ChangesThePlayersModel()
    {
        Press(F7, Return, Down, Return);
        Assert.Equal("S_F_Y_COP_01", Ped.Model);
    }

    [Fact]
    public void SpawnsAPoliceVehicleWhereThePlayerStands_WithThePlayerAsDriver()
    {
        Press(F7, Down, Return, Down, Down, Return);
        Assert.Equal("POLICE3", Ped.CurrentVehicle.Model);
        Assert.Equal(Ped.Position, Ped.CurrentVehicle.Position);
        Assert.Equal(VehicleSeat.Driver, Ped.SeatIndex);
    }

    [Fact]
    public void IssuesTheLspdLoadout_WithTheFlashlightInHand()
    {
        Press(F7, Down, Down, Return, Return);
        Assert.Equal(new[] { WeaponHash.Flashlight, WeaponHash.CombatPistol, WeaponHash.PumpShotgun, WeaponHash.TacticalRifle,
            WeaponHash.CarbineRifle, WeaponHash.FireExtinguisher, WeaponHash.StunGun }, Ped.Weapons.Ammo.Keys.ToArray());
        Assert.Equal(9999, Ped.Weapons.Ammo[WeaponHash.CombatPistol]);
        Assert.Equal(WeaponHash.Flashlight, Ped.Weapons.Current);
    }

    [Fact]
    public void DropsTheWeaponInHand()
    {
        Press(F7, Down, Down, Return, Return, Up, Return);
        Assert.False(Ped.Weapons.Ammo.ContainsKey(WeaponHash.Flashlight));
        Assert.Equal(6, Ped.Weapons.Ammo.Count);
        Assert.Equal(WeaponHash.Unarmed, Ped.Weapons.Current);
    }

    [Fact]
    public void RemovesAllWeapons()
    {
        Press(F7, Down, Down, Return, Return, Back, Down, Down, Return, Return);
        Assert.Empty(Ped.Weapons.Ammo);
        Assert.Equal(WeaponHash.Unarmed, Ped.Weapons.Current);
    }

    [Fact]
    public void RemovesTheWaypoint()
    {
        Press(F7, Down, Down, Down, Down, Return, Down, Return);
        Assert.Null(World.Waypoint);
    }

    [Fact]
    public void GivesArmour()
    {
        Press(F7, Down, Down, Down, Down, Return, Down, Down, Return);
        Assert.Equal(100, Ped.Armor);
    }

    [Fact]
    public void ClearsBlood()
    {
        Press(F7, Down, Down, Down, Down, Return, Down, Down, Down, Return);
        Assert.False(Ped.Bloodied);
    }

    [Fact]
    public void PlaysAnimations_CopOnRadio2HandsOverACombatPistol()
    {
        Press(F7, Down, Down, Down, Down, Down, Return, Return);
        Assert.Equal("anim@amb@nightclub@lazlow@hi_railing@ ambclub_13_mi_hi_sexualgriding_laz", Ped.Task.Animation);
        Press(Up, Return);
        Assert.Equal("random@arrests radio_chatter", Ped.Task.Animation);
        Assert.Equal(WeaponHash.CombatPistol, Ped.Weapons.Current);
        Assert.Equal(9999, Ped.Weapons.Ammo[WeaponHash.CombatPistol]);
    }

    [Fact]
    public void CreditsLineShowsDisabled_AndChoosingItDoesNothing()
    {
        var output = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(output);
        try
        {
            Press(F7, Down, Down, Down, Return, Return);
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
        var text = output.ToString();
        Assert.Contains(" > Script (disabled)\n   Simple Police Menu by Sample Studio", text.Replace("\r", ""));
        Assert.StartsWith("[Credits Section | Credits Menu]", text.Substring(text.LastIndexOf('[')));
    }

    [Fact]
    public void BackFromASubmenuShowsItsParent_BackOnTheTopMenuClosesIt()
    {
        Press(F7, Down, Return, Back, Return, Return);
        var vehicle = Ped.CurrentVehicle;
        Assert.Equal("POLICE", vehicle.Model);
        Press(Back, Back, Return, Return);
        Assert.Same(vehicle, Ped.CurrentVehicle);
    }

    [Fact]
    public void OpenKeyDoesNothingWhileASubmenuIsShown_OneKeyPressActsOnOneMenuOnly()
    {
        Press(F7, Return);
        Assert.Equal("player_zero", Ped.Model);
        Press(F7, Return);
        Assert.Equal("S_M_Y_COP_01", Ped.Model);
    }
}
