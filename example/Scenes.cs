using UnityEngine;

namespace Example
{
    /// <summary>What the game's build settings hold: the prefabs under their resource paths and the scenes by index.</summary>
    public static class Scenes
    {
        public static void Register()
        {
            Prefabs.Register();
            Host.RegisterScene(0, "MapScene", MapScene.Build);
            Host.RegisterScene(2, "BattleScene", BattleScene.Build);
        }
    }
}
