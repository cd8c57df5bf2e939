/*
 * Describes one bundle: its name, scene flag and priority, its included and dependent asset
 * entries with their GUIDs, and a parent name with a child list.
 */
using System.Collections.Generic;

    public class BundleData 
    {
        public string name = string.Empty;
        public bool sceneBundle = false;
        public int priority = 0;

        public List<string> includs = new List<string>();
        public List<string> dependAssets = new List<string>();

        public List<string> includeGUIDs = new List<string>();
        public List<string> dependGUIDs = new List<string>();
        
        public string parent = string.Empty;
        public List<string> children = new List<string>();
    }
