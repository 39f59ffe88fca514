/*
 * Caches one material per shader name. Get builds a material on the first request for a name and
 * returns that same instance afterwards. Dispose destroys every cached material and empties the
 * cache, so a later Get creates new ones.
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

                // An unknown shader name throws ArgumentException and nothing is cached, so the
                // next Get for that name searches again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the part after the last '/'; for example, "Hidden/Post
                // FX/Bloom" gives "PostFX - Bloom", and a name with no slash is kept whole.
                // DontSave keeps the material out of saved scenes and out of automatic unloading,
                // so Dispose destroys it.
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

            m_Materials.Clear();
        }
    }
}
