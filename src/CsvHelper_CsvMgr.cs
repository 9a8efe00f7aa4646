// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
namespace CsvHelper
{
    public class CsvMgr
    {
        public Dictionary<string, object> CsvParserCollection;
        public static CsvMgr GetInstance() { return default(CsvMgr); }
    }
}
