// Stand-in for Odin Inspector (Sirenix.OdinInspector), written from this game's calls: ValueDropdownList<T>, the list of
// named values an inspector dropdown offers (ActorSpot.GetMovements returns one), with its items ValueDropdownItem<T>.
// The game puts no Odin inspector attributes on its code, so none are here.
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    public struct ValueDropdownItem<T>
    {
        public string Text;
        public T Value;

        public ValueDropdownItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString() => Text ?? (Value == null ? "" : Value.ToString());
    }

    public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
    {
        public void Add(string text, T value) => Add(new ValueDropdownItem<T>(text, value));
        public void Add(T value) => Add(new ValueDropdownItem<T>(value == null ? "" : value.ToString(), value));
    }
}
