using System;
using System.IO;

namespace TranslateIt
{
    /// <summary>
    /// This class handles search and extraction of definition for given word
    /// from selected dictionary.
    /// </summary>
    internal class Dict
    {
        private BinaryReader brdct;
        private BinaryReader pdx;

        private string DictionaryName; //name of the dictionary from pdx
        private string DictionaryType; //type of the dictionary from pdx.
        private uint WordCount; //number of words.

        /// <summary>
        /// Only the first six characters take part, since the key index always cycles 0 to 5.
        /// </summary>
        private string Scramble = "SCRAMBLE_KEY"; //scrambler used to decode the dictionary

        /// <summary>
        /// Constructor opens up dictionary files, build pdx and
        /// reads some information from it such as dictionary type, name and
        /// number of words in dictionary.
        /// </summary>
        /// <param name="DictName">name of the dictionary return-ed by Dictionaries.SelectDictionary()</param>
        public Dict(string DictName)
        {
            String Lne;
            int dictlen;

            // The .dct holds entries back to back: name, type, then words, each as UTF-16 code
            // units plus 4 trailing bytes that are read but not decoded.
            brdct = new BinaryReader(File.Open(DictName + ".dct", FileMode.Open));

            // create the index if not allready done.
            if (!File.Exists(DictName + ".pdx"))
            {
                StreamReader sridx = File.OpenText(DictName + ".idx");
                BinaryWriter bwpdx = new BinaryWriter(File.Open(DictName + ".pdx", FileMode.OpenOrCreate));
                int StartAdr = 0;
                // The first .idx line is skipped and adds no offset; every later line is one
                // entry's length in characters.
                try
                {
                    sridx.ReadLine();
                    while ((Lne = sridx.ReadLine()) != null)
                    {
                        // Each slot holds the running end offset of an entry, e.g. lengths 10 and 7
                        // give 24 then 42.
                        StartAdr += int.Parse(Lne) * 2 + 4;
                        bwpdx.Write(StartAdr);
                    }
                }
                catch
                {
                    // A line that does not parse leaves no partial .pdx for later runs to trust.
                    bwpdx.Close();
                    sridx.Close();
                    brdct.Close();
                    File.Delete(DictName + ".pdx");
                    throw;
                }
                bwpdx.Close();
                sridx.Close();
            }

            //open up the pdx file.
            pdx = new BinaryReader(File.Open(DictName + ".pdx", FileMode.Open));

            // Entry 0 starts at offset 0, so its length comes from the first slot alone, e.g. 24
            // gives 10 chars and a 24-byte read.
            dictlen = (pdx.ReadInt32() - 4) / 2;
            char[] name = new Char[dictlen];
            byte[] buff = new byte[dictlen * 2 + 4];
            // This read leaves the stream at the start of the next entry, which the type read
            // below relies on.
            brdct.Read(buff, 0, buff.Length);
            int y = dictlen % 6;
            for (int x = 0; x < dictlen * 2; x += 2)
            {
                // Each char is a little-endian pair minus the key char; the key starts at length
                // mod 6, e.g. 10 chars start at index 4.
                name[x / 2] = (Char)(buff[x] + (buff[x + 1] << 8) - Scramble[y]);
                y++;
                if (y > 5) y = 0;
            }
            DictionaryName = new string(name);
            // Subtracts the name's bytes from the second slot, e.g. (42 - 24 - 4) / 2 = 7 chars.
            dictlen = ((pdx.ReadInt32() - (dictlen * 2 + 4)) - 4) / 2;
            name = new Char[dictlen];
            buff = new byte[dictlen * 2 + 4];
            brdct.Read(buff, 0, buff.Length);
            y = dictlen % 6;
            for (int x = 0; x < dictlen * 2; x += 2)
            {
                name[x / 2] = (Char)(buff[x] + (buff[x + 1] << 8) - Scramble[y]);
                y++;
                if (y > 5) y = 0;
            }
            DictionaryType = new string(name);

            // Each slot is a 4-byte int and two slots belong to the name and type.
            WordCount = (uint)(new FileInfo(DictName + ".pdx").Length / 4) - 2;
        }
        /// <returns>number of words in dictionary.</returns>
        public uint GetWordCount() { return WordCount; }

        /// <returns>name of Dictionary for display and errors etc.</returns>
        public string GetDictName() { return DictionaryName; }

        /// <returns>name of dictionary 2 words eg(ENGLISH TO ARABIC),displayed for special characters selection.</returns>
        public string GetDictType() { return DictionaryType; }

        /// <summary>
        /// Searches dictionary for given <see paramref="SearchedWord"/>.
        /// </summary>
        /// <param name="SearchedWord">Word we require definition for.</param>
        /// <returns>definition for the given word. if not returns phrase "-1".</returns>
        public string Find(string SearchedWord) // uses a binary search.
        {
            int Lo = 1; // bottom: slot 1 ends the type, so Md = 1 reads entry 2, the first word.
            // Md reads slots Md and Md+1, and Hi at WordCount keeps Md+1 within the last slot of
            // the .pdx.
            int Hi = (int)WordCount; // top
            int Md; // middle
            int len;
            int pos0, pos1;
            string ResultsDef;
            string[] Res;
            char FirstChar;
            do
            {
                Md = (Lo + Hi) / 2; //find middle
                pdx.BaseStream.Position = Md * 4;
                pos0 = pdx.ReadInt32();
                pos1 = pdx.ReadInt32();
                // The entry spans from slot Md to slot Md+1, e.g. 100 and 130 give 13 chars and a
                // 30-byte read.
                len = (pos1 - pos0 - 4) / 2;
                byte[] buff = new byte[len * 2 + 4];
                brdct.BaseStream.Position = pos0;
                brdct.Read(buff, 0, buff.Length);
                int y = len % 6;
                char[] result = new char[len];
                for (int x = 0; x < len * 2; x += 2)
                {
                    result[x / 2] = (Char)(buff[x] + (buff[x + 1] << 8) - Scramble[y]);
                    y++;
                    if (y > 5) y = 0;
                }
                ResultsDef = new string(result);
                // A decoded entry is "word=definitions" with definitions separated by ';'.
                Res = ResultsDef.Split('=');
                ResultsDef = Res[0]; 
                FirstChar = SearchedWord[0];
                // An upper-case search word always goes below an entry that does not start
                // upper-case, so capitalized entries are expected in the lower part of the range.
                if ((String.CompareOrdinal(SearchedWord, ResultsDef) < 0) 
                    || ((char.IsUpper(FirstChar))&&(!char.IsUpper(ResultsDef[0])))) //check if we need to move the top of range down
                    Hi = Md - 1;
                else
                    if (String.CompareOrdinal(SearchedWord, ResultsDef) > 0) //check if we need to move bottom of search range up
                        Lo = Md + 1;
                    else
                    {
                        string[] DefSeg = Res[1].Split(';');
                        string strDef = "";
                        foreach (string DefWrd in DefSeg)
                        {
                            if ((DefWrd.Trim() != "") && (DefWrd.Trim()[0] == '{')) //wordnet special
                                return DefWrd.Trim();
                            else
                                if ((DefWrd.Trim() != "") && (DefWrd.Trim()[0] != '['))
                                    strDef += "• " + DefWrd.Trim() + '\r' + '\n';
                        }
                        // Drops only the line break after the last bullet.
                        return strDef.Trim(new char[] { '\r', '\n' });
                    }
            } while (Lo <= Hi);
            // Callers compare against this string, not null.
            return "-1"; //not found.
        }
    }

}
