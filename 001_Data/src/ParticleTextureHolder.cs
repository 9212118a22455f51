/*
 * Assigns textures onto the materials of whichever renderer this GameObject carries, using a
 * serialized list of property-to-texture pairs. Entries come from the Inspector or from
 * AddMatInfos, and one of the two Set methods then applies them. Both Set methods check renderers
 * in a fixed order: a ParticleSystem (or LineRenderer) renderer first, then a TrailRenderer, then
 * a MeshRenderer, and they stop at the first one found. Textures are fetched through
 * Res.Singleton.GetShareTexture with isEffectTex passed straight through. They are written into
 * shared materials, so every renderer using the same material sees the change.
 */
using System.Collections.Generic;
using UnityEngine;


public class ParticleTextureHolder : MonoBehaviour
{
    
    /// <summary>
    /// One pair per texture slot. attribute is the shader property name, or for MeshRenderers
    /// optionally "index@property" to target one material slot. tex2dName is the name handed to
    /// GetShareTexture.
    /// </summary>
    [System.Serializable]
    public class MaterialTextureInfo
    {
        public string attribute;
        public string tex2dName;
    }

    //unity5.0 粒子的shader不支持动态创建特效参数的编辑 只能手动添加编辑
    public List<MaterialTextureInfo> matInfos;

    /// <summary>
    /// Creates the list on first use. Duplicates are kept, so the later one sets the same property
    /// again when textures are applied.
    /// </summary>
    public void AddMatInfos(string attName,string texName)
    {
        if(matInfos == null)
        {
            matInfos = new List<MaterialTextureInfo>();
        }

        matInfos.Add(new MaterialTextureInfo() { attribute = attName, tex2dName = texName });
    }

	void Awake () {
	
	}

    /// <summary>
    /// Does nothing when the list is null or empty. A ParticleSystem's renderer gets every entry on
    /// its shared material, and is disabled instead when it has no material. Without a
    /// ParticleSystem, a TrailRenderer takes precedence, and the method returns after it even when
    /// the trail's material is null. Only when neither exists is a MeshRenderer tried.
    /// </summary>
    public void SetMaterilAttribute(bool isEffectTex=false)
    {
        if(matInfos == null || matInfos.Count == 0)
            return;

        ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();
        if(ps)
        {
            if (ps.GetComponent<Renderer>().sharedMaterial == null)
            {
                ps.GetComponent<Renderer>().enabled = false;
                return;
            }

            for ( int i = 0; i < matInfos.Count; i++ )
                ps.GetComponent<Renderer>().sharedMaterial.SetTexture(matInfos[i].attribute,Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
        }
        else
        {
            if (0 != matInfos.Count)
            {
                TrailRenderer _tr = GetComponent<TrailRenderer>();
                if (_tr != null)
                {
                    if (_tr.sharedMaterial != null)
                    {
                        for (int i = 0; i < matInfos.Count; i++)
                            _tr.sharedMaterial.SetTexture(matInfos[i].attribute, Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                    }
                    return;
                }
                var renderer = GetComponent<MeshRenderer>();
                if (null == renderer)
                    return;
                Material _mat = renderer.sharedMaterial;
                Material[] _matList = renderer.sharedMaterials;
                bool isRender = false;
                for (int i = 0; i < matInfos.Count; i++)
                {
                    // Example: "1@_MainTex" splits into "1" and "_MainTex" and sets _MainTex on
                    // sharedMaterials[1]. An index past the array end or a null slot is skipped,
                    // and a prefix that is not an integer makes int.Parse throw. A string with
                    // more than one '@' splits into more than two parts and is ignored.
                    if (matInfos[i].attribute.Contains("@"))
                    {
                        string[] str = { "@" };
                        string[] dt = matInfos[i].attribute.Split(str, System.StringSplitOptions.None);
                        if (dt != null && dt.Length == 2)
                        {
                            int index = int.Parse(dt[0]);
                            if (index < _matList.Length && _matList[index] != null)
                            {
                                isRender = true;
                                _matList[index].SetTexture(dt[1], Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                            }
                        }
                    }
                    else
                    {
                        // Plain property names go to the first material only.
                        if (null != _mat)
                            _mat.SetTexture(matInfos[i].attribute, Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                    }
                }

                // The array is written back to the renderer only when an indexed slot was actually
                // updated.
                if (isRender)
                    renderer.sharedMaterials = _matList;
            }
        }
    }
    /// <summary>
    /// Works like SetMaterilAttribute, except that the first renderer checked is a LineRenderer
    /// instead of a ParticleSystem. The trail and mesh fallbacks and the "index@property" handling
    /// are the same.
    /// </summary>
    public void SetLineRenderMaterilAttribute(bool isEffectTex = false)
    {
        if (matInfos == null || matInfos.Count == 0)
            return;

        LineRenderer ps = gameObject.GetComponent<LineRenderer>();
        if (ps)
        {
            if (ps.GetComponent<Renderer>().sharedMaterial == null)
            {
                ps.GetComponent<Renderer>().enabled = false;
                return;
            }

            for (int i = 0; i < matInfos.Count; i++)
                ps.GetComponent<Renderer>().sharedMaterial.SetTexture(matInfos[i].attribute, Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
        }
        else
        {
            if (0 != matInfos.Count)
            {
                TrailRenderer _tr = GetComponent<TrailRenderer>();
                if (_tr != null)
                {
                    if (_tr.sharedMaterial != null)
                    {
                        for (int i = 0; i < matInfos.Count; i++)
                            _tr.sharedMaterial.SetTexture(matInfos[i].attribute, Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                    }
                    return;
                }
                var renderer = GetComponent<MeshRenderer>();
                if (null == renderer)
                    return;
                Material _mat = renderer.sharedMaterial;
                Material[] _matList = renderer.sharedMaterials;
                bool isRender = false;
                for (int i = 0; i < matInfos.Count; i++)
                {
                    if (matInfos[i].attribute.Contains("@"))
                    {
                        string[] str = { "@" };
                        string[] dt = matInfos[i].attribute.Split(str, System.StringSplitOptions.None);
                        if (dt != null && dt.Length == 2)
                        {
                            int index = int.Parse(dt[0]);
                            if (index < _matList.Length && _matList[index] != null)
                            {
                                isRender = true;
                                _matList[index].SetTexture(dt[1], Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                            }
                        }
                    }
                    else
                    {
                        if (null != _mat)
                            _mat.SetTexture(matInfos[i].attribute, Res.Singleton.GetShareTexture(matInfos[i].tex2dName, isEffectTex));
                    }
                }

                if (isRender)
                    renderer.sharedMaterials = _matList;

            }
        }
    }

}
