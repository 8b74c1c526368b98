// Small working replacement of LemonUI's menus (LemonUI.SHVDN3), which cannot be had here, written from the
// script's calls. The menus work for real: Up and Down move the selection, Return chooses, Back or Escape goes
// back. The renderer is not rebuilt: each frame a shown menu draws itself as text on the standard output.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GTA;
using LemonUI.Menus;

namespace LemonUI
{
    public class ObjectPool
    {
        private readonly List<NativeMenu> _menus = new List<NativeMenu>();

        public bool AreAnyVisible => _menus.Exists(m => m.Visible);

        public void Add(NativeMenu menu) => _menus.Add(menu);

        public void Process()
        {
            // One key press acts on one menu only.
            _menus.Find(m => m.Visible)?.ProcessControls();
            foreach (var menu in _menus)
                if (menu.Visible) menu.Draw();
        }
    }
}

namespace LemonUI.Menus
{
    public class NativeItem
    {
        public string Title { get; }
        public string Description { get; }
        public bool Enabled { get; set; } = true;

        public event EventHandler Activated;

        public NativeItem(string title, string description)
        {
            Title = title;
            Description = description;
        }

        internal void Activate()
        {
            if (Enabled) Activated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NativeMenu
    {
        private readonly List<NativeItem> _items = new List<NativeItem>();
        private NativeMenu _parent;
        private int _selected;

        public string Title { get; }
        public string Subtitle { get; }
        public bool Visible { get; set; }

        public NativeMenu(string title, string subtitle)
        {
            Title = title;
            Subtitle = subtitle;
        }

        public void Add(NativeItem item) => _items.Add(item);

        // Adds an item that opens the submenu in place of this one.
        public void AddSubMenu(NativeMenu menu)
        {
            var item = new NativeItem(menu.Title, string.Empty);
            item.Activated += (s, e) =>
            {
                Visible = false;
                menu.Visible = true;
            };
            menu._parent = this;
            Add(item);
        }

        internal void ProcessControls()
        {
            if (Game.IsKeyPressed(Keys.Back) || Game.IsKeyPressed(Keys.Escape))
            {
                Visible = false;
                if (_parent != null) _parent.Visible = true;
            }
            else if (_items.Count == 0) return;
            else if (Game.IsKeyPressed(Keys.Up)) _selected = (_selected + _items.Count - 1) % _items.Count;
            else if (Game.IsKeyPressed(Keys.Down)) _selected = (_selected + 1) % _items.Count;
            else if (Game.IsKeyPressed(Keys.Return)) _items[_selected].Activate();
        }

        internal void Draw()
        {
            Console.WriteLine($"[{Title} | {Subtitle}]");
            for (int i = 0; i < _items.Count; i++)
                Console.WriteLine((i == _selected ? " > " : "   ") + _items[i].Title + (_items[i].Enabled ? "" : " (disabled)"));
            if (_items.Count > 0 && _items[_selected].Description.Length > 0)
                Console.WriteLine("   " + _items[_selected].Description);
        }
    }
}
