/*
 * Builds a police-themed in-game menu for a GTA V script: a main menu with six submenus for
 * switching the player model, spawning vehicles, giving weapon loadouts, player options,
 * animations and credits. The constructor creates every menu and registers each one with a single
 * shared ObjectPool. Each builder also adds its menu to the main menu as a submenu entry, and
 * attaches a lambda to each item's Activated event that acts on the current player character.
 * Every tick the pool is processed so that visible menus draw and take input, and a configurable
 * key toggles the main menu.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using LemonUI;
using LemonUI.Menus;

public class SimplePoliceMenu : Script
{
    /// <summary>
    /// Holds every menu built here; calling Process on it once per tick draws whichever menus are
    /// visible and routes input to them.
    /// </summary>
    private readonly ObjectPool _pool;
    private readonly NativeMenu _mainMenu;
    private readonly ScriptSettings _config;
    /// <summary>
    /// Read once in the constructor, so a changed INI value takes effect only when the script is
    /// constructed again.
    /// </summary>
    private readonly Keys _openMenuKey;

    public SimplePoliceMenu()
    {
        _pool = new ObjectPool();
        _mainMenu = new NativeMenu("~r~Simple ~o~Police ~y~Menu", "BETA by Sample Studio v2.0");
        _pool.Add(_mainMenu);

        // Each builder appends one submenu entry to the main menu, so this call order sets the
        // entry order: models, vehicles, weapons, credits, options, animations.
        PlayerModelMenu(_mainMenu);
        VehicleMenu(_mainMenu);
        WeaponMenu(_mainMenu);
        CreditsMenu(_mainMenu);
        Options(_mainMenu);
        Animations(_mainMenu);

        // INI config
        _config = ScriptSettings.Load(@"scripts\SimplePoliceMenu.ini");
        // Falls back to F7 when the INI has no Options section or no OpenMenu key.
        _openMenuKey = _config.GetValue("Options", "OpenMenu", Keys.F7);

        // The handlers are attached last, after all menus exist and the key has been read.
        Tick += OnTick;
        KeyDown += OnKeyDown;
    }

    private void OnTick(object sender, EventArgs e)
    {
        _pool.Process();
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // Toggles only when no menu is open or when the main menu itself is open. For example,
        // with the Weapons submenu showing, AreAnyVisible is true and _mainMenu.Visible is false,
        // so the key press is ignored and the main menu cannot open over the submenu.
        if (e.KeyCode == _openMenuKey && (!_pool.AreAnyVisible || _mainMenu.Visible))
            _mainMenu.Visible = !_mainMenu.Visible;
    }

    // --- Player accessors ---
    private Ped PlayerPed => Game.Player.Character;
    private Player Player => Game.Player;

    // --- Player Model Menu ---
    private void PlayerModelMenu(NativeMenu parent)
    {
        var modelMenu = new NativeMenu("Player Models", "Ped Menu");
        _pool.Add(modelMenu);
        parent.AddSubMenu(modelMenu);

        // Local helper that closes over modelMenu; each item's lambda captures its own modelName
        // argument, so every item switches to its own model.
        void AddModelItem(string label, string modelName)
        {
            var item = new NativeItem(label, string.Empty);
            modelMenu.Add(item);
            item.Activated += (s, args) => Game.Player.ChangeModel(modelName);
        }

        AddModelItem("Male LSPD Officer", "S_M_Y_COP_01");
        AddModelItem("Female LSPD Officer", "S_F_Y_COP_01");
        AddModelItem("Male Sheriff", "s_m_y_sheriff_01");
        AddModelItem("Female Sheriff", "s_f_y_sheriff_01");
        AddModelItem("FIB Architect Officer", "u_m_m_fibarchitect");
        AddModelItem("Highway Patrol", "s_m_y_hwaycop_01");
    }

    // --- Vehicle Menu ---
    private void VehicleMenu(NativeMenu parent)
    {
        var vehicleMenu = new NativeMenu("Vehicle Spawning", "Vehicle Menu");
        _pool.Add(vehicleMenu);
        parent.AddSubMenu(vehicleMenu);

        void AddVehicleItem(string label, string modelName)
        {
            var item = new NativeItem(label, string.Empty);
            vehicleMenu.Add(item);
            item.Activated += (s, args) =>
            {
                // The character is fetched when the item is activated, not when the menu is built,
                // so the spawned vehicle follows any model change made earlier through the Player
                // Models menu.
                var ped = Game.Player.Character;
                // Creates the vehicle at the player's position with heading 0. If creation returns
                // null, the player simply stays on foot.
                var veh = World.CreateVehicle(modelName, ped.Position, 0f);
                if (veh != null) ped.SetIntoVehicle(veh, VehicleSeat.Driver);
            };
        }

        AddVehicleItem("Police", "POLICE");
        AddVehicleItem("Police 2", "POLICE2");
        AddVehicleItem("Police 3", "POLICE3");
        AddVehicleItem("Police 4", "POLICE4");
        AddVehicleItem("Sheriff", "SHERIFF");
        AddVehicleItem("Sheriff 2", "SHERIFF2");
        AddVehicleItem("Police Gauntlet", "POLGAUNTLET");
        AddVehicleItem("Police Dominator 10", "POLDOMINATOR10");
        AddVehicleItem("Police Dorado", "POLDORADO");
        AddVehicleItem("Police Greenwood", "POLGREENWOOD");
        AddVehicleItem("Police Transport 3", "POLICET3");
        AddVehicleItem("Police Caracara", "POLCARACARA");
        AddVehicleItem("Police Coquette 4", "POLCOQUETTE4");
        AddVehicleItem("Highway Patrol Bike", "POLICEB");
        AddVehicleItem("FBI", "FBI");
        AddVehicleItem("FBI 2", "FBI2");
    }

    // --- Weapon Menu ---
    private void WeaponMenu(NativeMenu parent)
    {
        var weaponMenu = new NativeMenu("Weapons", "Weapons Menu");
        _pool.Add(weaponMenu);
        parent.AddSubMenu(weaponMenu);

        var lspdWeaponsItem = new NativeItem("Issue LSPD Weapons", string.Empty);
        weaponMenu.Add(lspdWeaponsItem);
        lspdWeaponsItem.Activated += (s, e) =>
        {
            var ped = Game.Player.Character;
            // The flashlight is given with 1 round and equipped. Every later call in this loadout
            // passes false for equipping, so the flashlight stays in hand.
            ped.Weapons.Give(GetWeaponHash("WEAPON_FLASHLIGHT"), 1, true, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_COMBATPISTOL"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_PUMPSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_TACTICALRIFLE"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_CARBINERIFLE"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_FIREEXTINGUISHER"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_STUNGUN"), 9999, false, true);
        };

        var sheriffWeaponsItem = new NativeItem("Issue Sheriff Loadout", string.Empty);
        weaponMenu.Add(sheriffWeaponsItem);
        // Same as the LSPD set except that it has no carbine rifle and no fire extinguisher. The
        // flashlight is again the only weapon equipped.
        sheriffWeaponsItem.Activated += (s, e) =>
        {
            var ped = Game.Player.Character;
            ped.Weapons.Give(GetWeaponHash("WEAPON_FLASHLIGHT"), 1, true, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_COMBATPISTOL"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_PUMPSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_TACTICALRIFLE"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_STUNGUN"), 9999, false, true);
        };

        var hpWeaponsItem = new NativeItem("Issue Highway Patrol Loadout", string.Empty);
        weaponMenu.Add(hpWeaponsItem);
        // Smallest loadout: flashlight (equipped), combat pistol, fire extinguisher and stun gun.
        hpWeaponsItem.Activated += (s, e) =>
        {
            var ped = Game.Player.Character;
            ped.Weapons.Give(GetWeaponHash("WEAPON_FLASHLIGHT"), 1, true, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_COMBATPISTOL"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_FIREEXTINGUISHER"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_STUNGUN"), 9999, false, true);
        };

        var fibWeaponsItem = new NativeItem("Issue FIB Weapons", string.Empty);
        weaponMenu.Add(fibWeaponsItem);
        // No call in this set passes true for equipping, and it contains no flashlight, so
        // whatever weapon the player already holds stays selected.
        fibWeaponsItem.Activated += (s, e) =>
        {
            var ped = Game.Player.Character;
            ped.Weapons.Give(GetWeaponHash("WEAPON_PUMPSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_TACTICALRIFLE"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_STUNGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash(""), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_ASSAULTSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_HEAVYSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_COMBATSHOTGUN"), 9999, false, true);
            ped.Weapons.Give(GetWeaponHash("WEAPON_BZGAS"), 9999, false, true);
        };

        var dropWeaponsItem = new NativeItem("Drop Weapon", string.Empty);
        weaponMenu.Add(dropWeaponsItem);
        // Drops only the weapon the character is currently holding.
        dropWeaponsItem.Activated += (s, e) => Game.Player.Character.Weapons.Drop();
    }

    // --- Options Menu ---
    private void Options(NativeMenu parent)
    {
        var optionsMenu = new NativeMenu("Options", "Options Menu");
        _pool.Add(optionsMenu);
        parent.AddSubMenu(optionsMenu);

        var removeWeaponsItem = new NativeItem("Remove Weapons", string.Empty);
        optionsMenu.Add(removeWeaponsItem);
        // Removes every weapon, including any loadout given from the Weapons menu.
        removeWeaponsItem.Activated += (s, e) => Game.Player.Character.Weapons.RemoveAll();

        var removeWaypointItem = new NativeItem("Remove Waypoint", string.Empty);
        optionsMenu.Add(removeWaypointItem);
        removeWaypointItem.Activated += (s, e) => World.RemoveWaypoint();

        var armorItem = new NativeItem("Give Armor", string.Empty);
        optionsMenu.Add(armorItem);
        // Sets armor to 100 outright rather than adding to the current value, so using it
        // repeatedly gives no extra armor.
        armorItem.Activated += (s, e) => Game.Player.Character.Armor = 100;

        var clearBloodItem = new NativeItem("Clear Blood", string.Empty);
        optionsMenu.Add(clearBloodItem);
        clearBloodItem.Activated += (s, e) => Game.Player.Character.ClearBloodDamage();
    }

    // --- Animations Menu ---
    private void Animations(NativeMenu parent)
    {
        var animations = new NativeMenu("Animations", "Animations Menu");
        _pool.Add(animations);
        parent.AddSubMenu(animations);

        var lazlowItem = new NativeItem("Doing the Lazlow", string.Empty);
        animations.Add(lazlowItem);
        lazlowItem.Activated += (s, e) =>
        {
            // PlayAnimation takes the animation dictionary first and the clip name second, the
            // same order used by every animation item below.
            Game.Player.Character.Task.PlayAnimation("anim@amb@nightclub@lazlow@hi_railing@", "ambclub_13_mi_hi_sexualgriding_laz");
        };

        var copIdleItem = new NativeItem("Cop Idle (Typing)", string.Empty);
        animations.Add(copIdleItem);
        copIdleItem.Activated += (s, e) => Game.Player.Character.Task.PlayAnimation("anim@heists@prison_heiststation@cop_reactions", "cop_b_idle");

        var crossArmsItem = new NativeItem("Cross Arms", string.Empty);
        animations.Add(crossArmsItem);
        crossArmsItem.Activated += (s, e) => Game.Player.Character.Task.PlayAnimation("anim@amb@nightclub@peds@", "rcmme_amanda1_stand_loop_cop");

        var radioItem = new NativeItem("Cop On Radio", string.Empty);
        animations.Add(radioItem);
        radioItem.Activated += (s, e) => Game.Player.Character.Task.PlayAnimation("random@arrests", "generic_radio_chatter");

        var radioItem2 = new NativeItem("Cop On Radio 2", string.Empty);
        animations.Add(radioItem2);
        radioItem2.Activated += (s, e) =>
        {
            Game.Player.Character.Task.PlayAnimation("random@arrests", "radio_chatter");
            // Gives and equips the combat pistol (third argument true) right after the radio clip
            // starts. It is the only animation item that also changes the player's weapons.
            Game.Player.Character.Weapons.Give(GetWeaponHash("WEAPON_COMBATPISTOL"), 9999, true, true);
        };
    }

    // --- Credits Menu ---
    private void CreditsMenu(NativeMenu parent)
    {
        var credits = new NativeMenu("Credits Section", "Credits Menu");
        _pool.Add(credits);
        parent.AddSubMenu(credits);

        var scriptItem = new NativeItem("Script", "Simple Police Menu by Sample Studio");
        // Disabled so it cannot be activated; it only shows its description text as the credit
        // line.
        scriptItem.Enabled = false;
        credits.Add(scriptItem);
    }

    // --- Weapon helper ---
    internal static WeaponHash GetWeaponHash(string name)
    {
        // GET_HASH_KEY turns the weapon name into the game's hash, and the int is cast directly to
        // WeaponHash. A C# enum cast never throws, so a name that matches no enum member still
        // returns a value instead of failing.
        int hash = Function.Call<int>(Hash.GET_HASH_KEY, name);
        return (WeaponHash)hash;
    }
}
