/*
 * Supplies a lazily loaded shared font and, when running in the editor, re-resolves the shaders of
 * every material under a GameObject by shader name.
 */
using UnityEngine;

/// <summary>
/// 资源辅助：公共字体；编辑器下重新挂上材质的着色器
/// </summary>
public class ResourceHelper
{
    static Font mFont;

    public static Font myfont
    {
        get
        {
            // The font loads on first access and loads again if the cached one was destroyed or
            // never loaded.
            if (mFont == null)
            {
                mFont = Resources.Load<Font>("Font/myfont");
            }
            return mFont;
        }
    }

    /// <summary>
    /// 编辑器中加载的 AssetBundle，材质的着色器要按名字重新找一次
    /// </summary>
    public static void FindInEditor(GameObject go)
    {
        if (go == null || !Main.isRunInEditor)
        {
            return;
        }
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material mat in renderer.sharedMaterials)
            {
                if (mat != null && mat.shader != null)
                {
                    // Looking a shader up again by its own name replaces the bundle's shader with
                    // the one the editor has loaded. These are shared materials, so every object
                    // that uses them changes too.
                    mat.shader = Shader.Find(mat.shader.name);
                }
            }
        }
    }
}
