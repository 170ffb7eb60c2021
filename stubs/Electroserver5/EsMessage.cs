// Replacement for ElectroServer 5's client API (EsMessage), written for this project from its callers; not the vendor's code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Telsarex.Electroserver5.Api
{
    // Base of every request, response and event.
    public class EsMessage
    {
        public MessageType MessageType { get; protected set; }

        // e.g. "PluginRequest PluginName=LobbyPlugin, ZoneId=1, RoomId=2, Parameters={1:int=1}"
        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                if (p.Name == "MessageType") continue;
                parts.Add(p.Name + "=" + Format(p.GetValue(this)));
            }
            return GetType().Name + " " + string.Join(", ", parts);
        }

        private static string Format(object value)
        {
            if (value == null) return "null";
            if (value is string || !(value is IEnumerable)) return value.ToString();
            List<string> items = new List<string>();
            foreach (object item in (IEnumerable)value) items.Add(Format(item));
            return "[" + string.Join(", ", items) + "]";
        }
    }
}
