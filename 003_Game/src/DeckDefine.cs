/*
 * Describes a deck by a long ID, a name and its master card, which is held both as an obsolete
 * integer and as a definition reference.
 */
using System;
using TouhouCardEngine;

namespace Game
{
    public struct DeckDefine
    {
        public long ID;
        public string Name;
        [Obsolete("use MasterCardRef instead")]
        public int MasterID;
        public DefineReference MasterCardRef; // 改成单一defineReference。
    }
}
