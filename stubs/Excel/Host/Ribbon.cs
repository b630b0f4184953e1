// Part of the Excel stand-in: Office's ribbon as Excel-DNA feeds it. The ExcelRibbon's GetCustomUI XML
// is read (tabs, groups, buttons, toggle buttons, menus, dynamic menus, repurposed commands) and the
// callbacks it names are found on the ribbon object by reflection and called on the host thread.
// Values are kept until IRibbonUI.Invalidate / InvalidateControl, as Office does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;

namespace ExcelStub
{
    public class RibbonHost : IRibbonUI
    {
        private readonly Application app;

        internal RibbonHost(Application app, ExcelRibbon ribbon)
        {
            this.app = app;
            Ribbon = ribbon;
            var root = XElement.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook"));
            Controls = Read(root.Elements().Where(e => e.Name.LocalName == "ribbon"));
            Commands = root.Elements().Where(e => e.Name.LocalName == "commands").Elements().Select(e => new RibbonControl(this, e)).ToList();
            var onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null)
            {
                Call(onLoad, null, this);
            }
        }

        public ExcelRibbon Ribbon { get; }

        /// <summary>The tabs, each holding its groups and their controls.</summary>
        public List<RibbonControl> Controls { get; }

        /// <summary>The repurposed built-in commands (command idMso).</summary>
        public List<RibbonControl> Commands { get; }

        /// <summary>Raised after Invalidate / InvalidateControl (the window redraws).</summary>
        public event EventHandler Invalidated;

        /// <summary>A control by id, also inside the current content of dynamic menus.</summary>
        public RibbonControl Find(string id) => All(Controls).FirstOrDefault(c => c.Id == id);

        /// <summary>Clicks the control (a toggle button flips its pressed state).</summary>
        public void Click(string id) => (Find(id) ?? throw new ArgumentException("No ribbon control " + id)).Click();

        /// <summary>Runs a built-in command as the user would; returns false when the add-in cancelled it.</summary>
        public bool ExecuteMso(string idMso)
        {
            var command = Commands.FirstOrDefault(c => c.Id == idMso);
            if (command?.Attribute("onAction") == null)
            {
                return true;
            }
            var arguments = new object[] { command, false };
            Call(command.Attribute("onAction"), command, arguments);
            return !(bool)arguments[1];
        }

        public void Invalidate()
        {
            All(Controls).ToList().ForEach(c => c.Cache.Clear());
            Invalidated?.Invoke(this, EventArgs.Empty);
        }

        public void InvalidateControl(string ControlID)
        {
            All(Controls).Where(c => c.Id == ControlID).ToList().ForEach(c => c.Cache.Clear());
            Invalidated?.Invoke(this, EventArgs.Empty);
        }

        internal List<RibbonControl> Read(IEnumerable<XElement> elements)
        {
            var list = new List<RibbonControl>();
            foreach (var element in elements)
            {
                if (element.Name.LocalName == "ribbon" || element.Name.LocalName == "tabs")
                {
                    list.AddRange(Read(element.Elements()));
                }
                else
                {
                    list.Add(new RibbonControl(this, element));
                }
            }
            return list;
        }

        private static IEnumerable<RibbonControl> All(IEnumerable<RibbonControl> controls)
        {
            foreach (var control in controls)
            {
                yield return control;
                foreach (var child in All(control.Kind == "dynamicMenu" ? control.Content : control.Children))
                {
                    yield return child;
                }
            }
        }

        /// <summary>Calls the named method of the ribbon with the given arguments (by-ref ones are written back).</summary>
        internal object Call(string method, RibbonControl control, params object[] arguments)
        {
            var target = Ribbon.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments.Length)
                ?? throw new MissingMethodException(Ribbon.GetType().Name, method);
            return app.Host.Invoke(() =>
            {
                try
                {
                    return target.Invoke(Ribbon, arguments);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine("Excel host: ribbon callback " + method + " failed: " + e.InnerException);
                    return null;
                }
            });
        }
    }

    /// <summary>One control of the ribbon XML; its properties ask the ribbon's callbacks.</summary>
    public class RibbonControl : IRibbonControl
    {
        private readonly RibbonHost host;
        private readonly XElement element;
        internal readonly Dictionary<string, object> Cache = new Dictionary<string, object>();

        internal RibbonControl(RibbonHost host, XElement element)
        {
            this.host = host;
            this.element = element;
            Children = host.Read(element.Elements());
        }

        public string Id => Attribute("id") ?? Attribute("idMso") ?? Attribute("idQ");

        public string Tag => Attribute("tag") ?? string.Empty;

        /// <summary>The element name: tab, group, button, toggleButton, menu, dynamicMenu, separator, command...</summary>
        public string Kind => element.Name.LocalName;

        public List<RibbonControl> Children { get; }

        public string Label => Get("getLabel", Attribute("label")) as string;

        public string Screentip => Get("getScreentip", Attribute("screentip")) as string;

        public bool Enabled => Get("getEnabled", Attribute("enabled") != "false") as bool? ?? true;

        public bool Visible => Get("getVisible", Attribute("visible") != "false") as bool? ?? true;

        public bool Pressed => Get("getPressed", false) as bool? ?? false;

        public Image Image => Get("getImage", null) as Image;

        /// <summary>A dynamic menu's items from getContent (asked again on each use when invalidateContentOnDrop).</summary>
        public List<RibbonControl> Content
        {
            get
            {
                if (Attribute("invalidateContentOnDrop") == "true")
                {
                    Cache.Remove("getContent");
                }
                if (!Cache.TryGetValue("getContent", out var content))
                {
                    var xml = Attribute("getContent") == null ? null : host.Call(Attribute("getContent"), this, this) as string;
                    content = string.IsNullOrEmpty(xml) ? new List<RibbonControl>() : host.Read(XElement.Parse(xml).Elements());
                    Cache["getContent"] = content;
                }
                return (List<RibbonControl>)content;
            }
        }

        /// <summary>Calls onAction: (control), or (control, pressed) for a toggle button, which flips.</summary>
        public void Click()
        {
            var action = Attribute("onAction");
            if (action == null || !Enabled)
            {
                return;
            }
            if (Kind == "toggleButton")
            {
                bool pressed = !Pressed;
                host.Call(action, this, this, pressed);
                Cache["getPressed"] = pressed;
            }
            else
            {
                host.Call(action, this, this);
            }
        }

        internal string Attribute(string name) => (string)element.Attribute(name);

        private object Get(string callback, object fallback)
        {
            var method = Attribute(callback);
            if (method == null)
            {
                return fallback;
            }
            if (!Cache.TryGetValue(callback, out var value))
            {
                value = host.Call(method, this, this);
                Cache[callback] = value;
            }
            return value;
        }
    }
}
