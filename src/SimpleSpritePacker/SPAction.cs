/*
 * Serializable record pairing an action kind, Move or Line, with an object and its sprite info.
 */
using UnityEngine;

namespace SimpleSpritePacker
{
    [System.SerializableAttribute]
    public class SPAction
    {
        public enum ActionType { Move, Line };
        public ActionType aType;
        public Object obj;
        public SPSpriteInfo sInfo;
    }
}
