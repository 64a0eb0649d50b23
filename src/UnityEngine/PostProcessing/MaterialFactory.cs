/*
 * Caches one material per shader name so post-processing effects share materials, and destroys
 * them all in Dispose.
 */
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : System.IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            // On a miss, the shader is looked up by name and ArgumentException is thrown if none
            // exists. The material name keeps only the part after the last '/', so 'Hidden/Post
            // FX/Bloom' becomes 'PostFX - Bloom'; a name without '/' is kept whole.
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                if (shader == null)
                    throw new System.ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Create material with PPS's hide flags (DontSave by default)
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            // DontSave materials are not cleaned up with scenes, so every cached one is destroyed
            // here. Clearing the map lets a later Get create fresh materials.
            var enumerator = m_Materials.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var version = enumerator.Current.Value;
                GraphicsUtils.Destroy(version);
            }
            m_Materials.Clear();
        }
    }
}
