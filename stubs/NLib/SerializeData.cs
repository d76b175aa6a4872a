// Stand-in for the maker's NLib: SerializeData, the base of the save data classes, written and read as JSON (Newtonsoft) by the game's DataSerializer.
using System;

namespace NLib
{
    [Serializable]
    public class SerializeData
    {
    }
}
