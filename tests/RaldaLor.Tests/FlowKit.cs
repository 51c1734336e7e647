using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The objects a scene file would hold for the game flow: feel components that switch one panel each, and a
    /// GameManagerShip wired to them.
    /// </summary>
    public static class FlowKit
    {
        /// <summary>A feel component whose generic action switches the single panel it returns.</summary>
        public static InteractionFeelComponent Feel(string name, out GameObject panel)
        {
            panel = new GameObject(name + "Panel");
            return GameTest.Feel(panel);
        }

        public static readonly string[] Actions =
        {
            "start", "restart", "pause", "resume", "end", "completeLevel", "settings", "lobbyWorld", "lobby",
            "close", "loading"
        };

        /// <summary>A GameManagerShip with one feel component per action; panels are keyed by action name.</summary>
        public static GameManagerShip Ship(out Dictionary<string, GameObject> panels)
        {
            var found = new Dictionary<string, GameObject>();
            var feels = new Dictionary<string, InteractionFeelComponent>();
            foreach (string action in Actions)
            {
                feels[action] = Feel(action, out GameObject panel);
                found[action] = panel;
            }
            panels = found;
            return GameTest.Make<GameManagerShip>(ship =>
            {
                foreach (string action in Actions)
                    GameTest.Set(ship, action == "loading" ? "loadingComponents" : action + "GameComponents", feels[action]);
            });
        }
    }
}
