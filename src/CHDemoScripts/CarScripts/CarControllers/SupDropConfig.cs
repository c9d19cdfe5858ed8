/*
 * Serializable config naming the supply drop type it describes.
 */
using System;

namespace ScriptableData
{
    [Serializable]
    public class SupDropConfig
    {
        public SupDropType type;
    }
}
