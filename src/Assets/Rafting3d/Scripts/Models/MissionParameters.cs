/*
 * Declares two signal types and the MissionParameters asset, whose editor context-menu command
 * builds the mission list. Each IntArray group yields one mission per value, sharing the group's
 * description and type. Generate then interleaves the groups round-robin and numbers the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCompleteSignal : Signal<Mission>
    {
    }

    public class NeedRefreshForGarageItems : Signal
    {

    }

    [Serializable]
    public class MissionParameters : ScriptableObject
    {
        [SerializeField] public IntArray[] valuesToGenerate;

        [SerializeField] public Mission[] MissionSaves = new Mission[0]; 

        public Dictionary<int, Mission> MissionsPool = new Dictionary<int, Mission>();

        /// <summary>
        /// Example: groups [5, 10] and [3] give 5 as id 0, 3 as id 1 and 10 as id 2. A group is
        /// dropped once a pass finds it empty, and with no groups MissionSaves ends up empty.
        /// </summary>
        [ContextMenu("GENERATE")]
        public void Generate()
	    {
             MissionSaves = new Mission[0];

             List<List<Mission>> toGenerateList = new List<List<Mission>>();

             foreach (var group in valuesToGenerate)
             {
                 List<Mission> generatedMissions = new List<Mission>();
                 toGenerateList.Add(generatedMissions);
                 foreach (var val in group.values)
                 {
                     // Built without a source mission or binder, so only the fields set here, plus
                     // Id and Title below, are filled.
                     Mission instance = new Mission(null, null) {TargetParameter = val, Description = group.Description, MissionType = group.TypeOrderToGenerate};
                     generatedMissions.Add(instance);
                 }
             }

             List<Mission> generatedResult = new List<Mission>();
             int idCounter = 0;
             while (toGenerateList.Count > 0)
             {
                 List<List<Mission>> toDelete = new List<List<Mission>>();

                 foreach (var group in toGenerateList)
                 {   
                     if (group.Count > 0)
                     {
                         generatedResult.Add(group[0]);
                         group[0].Id = idCounter;
                         // Mission's copy constructor later splits this title at the space and
                         // parses the number after it, so the form of a word, a space and a number
                         // must be kept.
                         group[0].Title = "MISSION " + idCounter;
                         idCounter++;
                         group.RemoveAt(0);
                     }
                     else
                     {
                         toDelete.Add(group);
                     }
                 }
                 foreach (var list in toDelete)
                 {
                    toGenerateList.Remove(list); 
                 }
                 toDelete.Clear();
             }
             MissionSaves = generatedResult.ToArray();
        }
    }

    [Serializable]
    public class IntArray
    {
        public int [] values;
        public string Description;
        public MissionType TypeOrderToGenerate;
    }

}
