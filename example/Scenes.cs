/*
 * Maps each scene name to the static Build method that constructs that scene from a string array
 * of arguments. A host picks a builder by name and calls it with its arguments.
 */
using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>The scenes the host can build, by name; each game's scene file adds itself here.</summary>
    public static class Scenes
    {
        /// <summary>
        /// Lookups ignore case, so "alice" finds the Alice builder. A repeated key in this
        /// initializer would make its Add throw when the class first loads.
        /// </summary>
        public static readonly Dictionary<string, Action<string[]>> All = new Dictionary<string, Action<string[]>>(StringComparer.OrdinalIgnoreCase)
        {
            { "Utilities", UtilitiesScene.Build },
            { "BRILALIN", BrilalinScene.Build },
            { "Lobby", LobbyScene.Build },
            { "OK2", OK2Scene.Build },
            { "RLSP", RLSPScene.Build },
            { "AmazonStar", AmazonStarScene.Build },
            { "FaFaFa", FaFaFaScene.Build },
            { "Alice", AliceScene.Build },
            { "Aladdin", AladdinScene.Build },
            { "Sicbo3D", Sicbo3DScene.Build },
            { "FunkyMonkey", FunkyMonkeyScene.Build },
            { "Shark", SharkScene.Build },
        };
    }
}
