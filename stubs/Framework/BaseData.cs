// Stand-in for the maker's framework table base: each table keeps its rows in a static Data
// dictionary and reads its own file format in FileParser.
using System.Collections.Generic;
using System.IO;

namespace Zenlebex.Framework
{
    public abstract class BaseData<TKey, TSelf> where TSelf : BaseData<TKey, TSelf>, new()
    {
        public static Dictionary<TKey, TSelf> Data = new Dictionary<TKey, TSelf>();

        protected abstract void FileParser(Stream streamData);

        /// <summary>
        /// Replaces the table with the rows read from the stream.
        /// </summary>
        public static void Load(Stream streamData)
        {
            Data.Clear();
            new TSelf().FileParser(streamData);
        }
    }
}
