// Stand-in for the PasswordProtector asset's field attribute (an inspector drawer in Unity, no run-time effect).
using System;

namespace PasswordProtector
{
    [AttributeUsage(AttributeTargets.Field)]
    public class PasswordProtectAttribute : Attribute
    {
        public PasswordProtectAttribute(bool value) { }
    }
}
