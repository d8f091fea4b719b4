using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The Aladdin game's registry as its scene holds it (every manager it names, the top and slot
    /// bars) and its info panel, shown, which closes on a click with its sound.
    /// </summary>
    public static class AladdinScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Aladdin");
            GameObject game = Kit.Node("Game", root);
            Aladdin_GlobalResource res = Kit.Add<Aladdin_GlobalResource>(game);
            res.TopBar = Kit.TopBar(root);
            res.SlotBar = Kit.SlotBar(root, 9);
            foreach (FieldInfo f in typeof(Aladdin_GlobalResource).GetFields())
                if (f.FieldType.Name.StartsWith("Aladdin_")) f.SetValue(res, game.AddComponent(f.FieldType));
            res.SoundMgr.VOICE_CLICK_INFO = Kit.Clip("VOICE_CLICK_INFO");

            GameObject info = Kit.Node("InfoPanel", root);
            Kit.Label("InfoText", info, "Aladdin: rules and pays");
            Kit.Add<Aladdin_InfoBtm>(info).m_Info = info;
            Kit.Load(root);
        }
    }
}
