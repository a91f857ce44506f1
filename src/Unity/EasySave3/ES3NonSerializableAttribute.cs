using System;

namespace WelroRix.Unity.EasySave3
{
    /// <summary>Set a field to not be serialized by easy save 3</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class ES3NonSerializableAttribute : Attribute
    {
        public ES3NonSerializableAttribute()
        {
        }
    }
}
