/*
 * Fades an object and all its child renderers out as a supplied distance shrinks, then restores
 * them. UpdateCollision drives it: below 1.5, OnCollisionEnter records each renderer's shared
 * materials, assigns instanced copies with a render queue raised by 100 and, where needed, a
 * transparent shader, and sets m_collision. While colliding, SetAlpha writes an alpha derived from
 * the distance into those copies. Beyond 1.5, OnCollisonExit assigns the recorded materials back
 * and destroys the copies. The three lists stay index-aligned per renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraCollisionObj : MonoBehaviour
{
    /// <summary>
    /// When true, exit also nulls the lists and particle buffer so the next enter reallocates them;
    /// otherwise the lists are emptied and reused.
    /// </summary>
    public bool m_destroyContainerOnExit = false;
    List<Renderer>     m_renderers = null;
    List<Material[]>   m_collisionBefore = null;
    List<Material[]>   m_collisionAfter = null;
    /// <summary>
    /// Particle read buffer, sized once to the largest maxParticles among particle renderers whose
    /// materials have neither a tint nor an alpha property.
    /// </summary>
    ParticleSystem.Particle[] m_particles;
    Transform          m_cachedTrans = null;
    bool               m_collision = false;
    float              m_alpha = 1f;
    bool               m_visible = true;
    /// <summary>
    /// Static, so the shader is looked up by name once for all instances.
    /// </summary>
    static Shader      m_diffuseShader = null;

    /// <summary>
    /// At or below 0.5 the alpha is 0 and the object is hidden; above 1.5 the fade ends.
    /// </summary>
    static float COLLISION_DISTANCE_ALPHA0 = 0.5f;
    static float COLLISION_DISTANCE_ALPHA1 = 1.5f;

    void Start()
    {
        m_cachedTrans = transform;
    }

    void InitContainers()
    {
        if (m_renderers == null)
        {
            m_renderers = new List<Renderer>();
        }
        if (m_collisionBefore == null)
        {
            m_collisionBefore = new List<Material[]>();
        }
        if (m_collisionAfter == null)
        {
            m_collisionAfter = new List<Material[]>();
        }
        if (m_diffuseShader == null)
        {
            m_diffuseShader = Shader.Find("Transparent/Diffuse");
        }
    }

    void Clear()
    {
        m_renderers = null;
        m_collisionBefore = null;
        m_collisionAfter = null;
        m_particles = null;
    }

    public void OnCollisionEnter()
    {
        // This guard keeps a repeat call from recording already-swapped materials as the
        // originals.
        if (m_collision == true)
        {
            return;
        }

        InitContainers();

        Renderer[] render = gameObject.GetComponentsInChildren<Renderer>();
        if (render.Length > 0)
        {
            int maxParticles = 0;
            for (int i = 0, imax = render.Length; i < imax; ++i)
            {
                Renderer rd = render[i];

                m_renderers.Add(rd);
                Material[] mat = rd.sharedMaterials;
                // In Unity, materials returns per-renderer instances, which exit must Destroy;
                // sharedMaterials keeps the originals for restoring.
                Material[] newmat = rd.materials;
                m_collisionBefore.Add(mat);

                for (int j = 0, jmax = newmat.Length; j < jmax; ++j)
                {
                    // Materials without tint or alpha properties need another fade path. Ordinary
                    // renderers switch to the transparent diffuse shader with white color so
                    // SetAlpha can drive its alpha; particle renderers only enlarge the particle
                    // buffer.
                    if (!mat[j].HasProperty(PropertyToId.Property_ID_TINT_COLOR) 
                        && !mat[j].HasProperty(PropertyToId.Property_ID_ALPHA))
                    {
                        bool isParticle = rd is ParticleSystemRenderer;
                        if (!isParticle)
                        {
                            newmat[j].shader = m_diffuseShader;
                            newmat[j].SetVector(PropertyToId.Property_ID_COLOR, Color.white);
                        }
                        else if (m_particles == null)
                        {
                            int maxPt = (rd as ParticleSystemRenderer).particleSystem.maxParticles;
                            maxParticles = Mathf.Max(maxParticles, maxPt);
                        }
                    }

                    newmat[j].renderQueue += 100;
                }

                m_collisionAfter.Add(newmat);
                rd.sharedMaterials = newmat;
            }

            if (maxParticles > 0)
            {
                m_particles = new ParticleSystem.Particle[maxParticles];
            }
        }

        m_collision = true;
    }

    public void OnCollisonExit()
    {
        if (m_collision == false)
        {
            return;
        }

        // m_collisionBefore[i] belongs to m_renderers[i]; renderers destroyed in the meantime are
        // skipped.
        if (m_collisionBefore != null)
        {
            for (int i = 0, imax = m_renderers.Count; i < imax; ++i)
            {
                if (m_renderers[i] != null)
                {
                    m_renderers[i].sharedMaterials = m_collisionBefore[i];
                }
            }

            m_collisionBefore.Clear();
            m_renderers.Clear();
        }

        if (m_collisionAfter != null)
        {
            for (int i = 0, imax = m_collisionAfter.Count; i < imax; ++i)
            {
                for (int j = 0, jmax = m_collisionAfter[i].Length; j < jmax; ++j)
                {
                    // Destroys the instances made at enter, after the originals were assigned
                    // back.
                    GameObject.Destroy(m_collisionAfter[i][j]);
                }
            }

            m_collisionAfter.Clear();
        }

        m_collision = false;
        m_alpha = 1f;
        m_visible = true;
        // Forced back on, since SetAlpha hides the object at alpha 0.
        Common.SetObjectVisible(m_cachedTrans, true);

        if (m_destroyContainerOnExit)
        {
            Clear();
        }
    }

    void SetAlpha(float alpha)
    {
        // m_alpha starts at 1, so a call with 1 right after enter writes nothing.
        if (Mathf.Approximately(m_alpha, alpha))
        {
            return;
        }

        if (m_collisionAfter != null)
        {
            for (int i = 0, imax = m_collisionAfter.Count; i < imax; ++i)
            {
                for (int j = 0, jmax = m_collisionAfter[i].Length; j < jmax; ++j)
                {
                    Material mat = m_collisionAfter[i][j];
                    if (mat.HasProperty(PropertyToId.Property_ID_TINT_COLOR))
                    {
                        Color col = mat.GetColor(PropertyToId.Property_ID_TINT_COLOR);
                        col.a = alpha;
                        mat.SetVector(PropertyToId.Property_ID_TINT_COLOR, col);
                    }
                    else if (mat.HasProperty(PropertyToId.Property_ID_ALPHA))
                    {
                        mat.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
                    }
                    else if (m_renderers[i] is ParticleSystemRenderer)
                    {
                        ParticleSystemRenderer rd = m_renderers[i] as ParticleSystemRenderer;
                        ParticleSystem ps = rd.particleSystem;
                        int count = ps.GetParticles(m_particles);
                        for (int pi = 0; pi < count; pi++)
                        {
                            Color col = m_particles[pi].color;
                            col.a = alpha;
                            m_particles[pi].color = col;
                        }
                        if (count > 0)
                        {
                            ps.SetParticles(m_particles, count);
                        }
                        Color l_col = ps.startColor;
                        l_col.a = alpha;
                        ps.startColor = l_col;
                    }
                    else
                    {
                        Color col = mat.GetColor(PropertyToId.Property_ID_COLOR);
                        col.a = alpha;
                        mat.SetVector(PropertyToId.Property_ID_COLOR, col);
                    }
                }
            }
        }

        m_alpha = alpha;
        bool visible = m_alpha > 0f;

        if (m_visible != visible)
        {
            Common.SetObjectVisible(m_cachedTrans, visible);
            m_visible = visible;
        }
    }

    public void UpdateCollision(float distance)
    {
        if (distance < COLLISION_DISTANCE_ALPHA1)
        {
            OnCollisionEnter();
        }

        if (m_collision == true)
        {
            // Example: distance 1.0 gives (1.0-0.5)/(1.5-0.5) = 0.5; distance 0.3 clamps to 0,
            // hiding the object; the Lerp from 0 to 1 keeps the value unchanged.
            float alpha = (distance - COLLISION_DISTANCE_ALPHA0) / (COLLISION_DISTANCE_ALPHA1 - COLLISION_DISTANCE_ALPHA0);
            alpha = Mathf.Clamp01(alpha);
            float desAlpha = Mathf.Lerp(0f, 1f, alpha);
            SetAlpha(desAlpha);
            // At exactly 1.5 nothing enters or exits; above it alpha is set to 1 before the
            // materials are restored.
            if (distance > COLLISION_DISTANCE_ALPHA1)
            {
                OnCollisonExit();
            }
        }
    }

}
