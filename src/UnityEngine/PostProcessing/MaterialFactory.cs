/*
 * Caches one material per shader name and destroys them all on Dispose. Get checks the cache
 * first; only on a miss does it find the shader (throwing if it is missing), build a material that
 * is not saved with the scene, and store it.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                if (shader == null) // We should always get a valid shader, throw an exception otherwise.
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Only the text after the last slash is kept: "Hidden/Post FX/Bloom" becomes
                // "PostFX - Bloom". A name without a slash is used whole, since LastIndexOf
                // returns -1.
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
            foreach (var material in m_Materials.Values)
                GraphicsUtils.Destroy(material);

            // Clearing the cache lets a later Get build new materials instead of returning
            // destroyed ones.
            m_Materials.Clear();
        }
    }
}
