// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
public enum KXLobbyUIStruct { Buy_Gift_Level, Buy_Gift_Maps, Buy_Gift_Mission, Buy_Gift_Ranking, Buy_Gift_Shop, Common_Return, Common_Tab, Common_Title }
