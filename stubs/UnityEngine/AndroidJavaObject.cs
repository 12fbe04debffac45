using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- Android bridge ----------------
    public partial class AndroidJavaObject
    {
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new NotImplementedException(); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw new NotImplementedException(); }
    }
}
