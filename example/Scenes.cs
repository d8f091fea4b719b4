using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>The scenes the host can build, by name; each game's scene file adds itself here.</summary>
    public static class Scenes
    {
        public static readonly Dictionary<string, Action<string[]>> All = new Dictionary<string, Action<string[]>>(StringComparer.OrdinalIgnoreCase)
        {
            { "Utilities", UtilitiesScene.Build },
            { "Shark", SharkScene.Build },
        };
    }
}
