// Stand-in for the Office ribbon (Microsoft.Office.Core): the interfaces an add-in's ribbon class
// implements and is handed, and RibbonUI, which does Office's part — it asks the add-in for its
// ribbon XML, hands the onLoad callback the IRibbonUI, and calls a control's onAction, getLabel
// and getImage callbacks on the ribbon object by name, the way Office does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    /// <summary>One control of the ribbon XML that has a callback.</summary>
    public class RibbonControl : IRibbonControl
    {
        internal XElement Element { get; set; }
        public string Id { get; internal set; }
        public object Context => null;
        public string Tag => (string)Element.Attribute("tag");
        /// <summary>The idMso of the built-in menu the control sits in, such as ContextMenuText.</summary>
        public string Menu { get; internal set; }
        public string OnAction => (string)Element.Attribute("onAction");
    }

    public class RibbonUI : IRibbonUI
    {
        private readonly object ribbon;

        public RibbonUI(IRibbonExtensibility ribbon, string ribbonId = "Microsoft.Word.Document")
        {
            this.ribbon = ribbon;
            var xml = XDocument.Parse(ribbon.GetCustomUI(ribbonId));
            Controls = xml.Descendants()
                .Where(e => e.Attribute("onAction") != null || e.Attribute("getLabel") != null)
                .Select(e => new RibbonControl
                {
                    Element = e,
                    Id = (string)e.Attribute("id"),
                    Menu = (string)e.Ancestors().FirstOrDefault(a => a.Name.LocalName == "contextMenu")?.Attribute("idMso")
                }).ToList();
            var onLoad = (string)xml.Root.Attribute("onLoad");
            if (onLoad != null)
                Call(onLoad, this);
        }

        public IReadOnlyList<RibbonControl> Controls { get; }

        /// <summary>Raised with the id of the control to draw again, or null for all of them.</summary>
        public event Action<string> Invalidated;

        public void Invalidate() => Invalidated?.Invoke(null);

        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(ControlID);

        public RibbonControl this[string id] => Controls.First(c => c.Id == id);

        public string Label(string id)
        {
            var control = this[id];
            var getLabel = (string)control.Element.Attribute("getLabel");
            return getLabel != null ? (string)Call(getLabel, control) : (string)control.Element.Attribute("label");
        }

        public object Image(string id)
        {
            var getImage = (string)this[id].Element.Attribute("getImage");
            return getImage != null ? Call(getImage, this[id]) : null;
        }

        /// <summary>What Office does when the control is clicked.</summary>
        public object Click(string id) => Call(this[id].OnAction, this[id]);

        private object Call(string method, object argument)
        {
            try
            {
                return ribbon.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance).Invoke(ribbon, new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
