/*
 * Draws a laser beam as a row of stretched particles placed along the object's forward axis, with
 * a material whose shader receives the start point, end point, length and scale. SetStartPoint
 * moves the object; SetEndPoint turns it toward the target, rebuilds the particles and plays the
 * hit and flash systems. DisablePrepare detaches the object and starts a dissolve that Update
 * drives over time. Awake must run first, because both setters do nothing until the material is
 * fetched, and SetStartPoint should come before SetEndPoint, which measures distance and direction
 * from the current position.
 */
using UnityEngine;

namespace Game.Animations
{
    public class ToonLaser : MonoBehaviour
    {
        public float laserScale = 1f;
        public Color laserColor = new Vector4(1f, 1f, 1f, 1f);
        public GameObject hitEffect;
        public GameObject flashEffect;
        public Vector3 launchOffset;
        public Vector3 hitOffset;
        public float hitDirectionOffset;
        public float maxLength;
        public bool startDissolve => _startDissolve;

        private ParticleSystem laserPS;
        private ParticleSystem[] Flash;
        private ParticleSystem[] Hit;

        private Material laserMat;
        private int particleCount;
        private ParticleSystem.Particle[] particles;
        private Vector3[] particlesPositions;

        private float dissolveTimer;
        private bool _startDissolve;

        public void SetStartPoint(Vector3 position)
        {
            if (laserMat == null)
                return;

            position += launchOffset;
            transform.position = position;
            laserMat.SetVector("_StartPoint", position);
        }

        public void SetEndPoint(Vector3 position)
        {
            // Ignored once dissolving, so the beam keeps its last length and hit position.
            if (laserMat == null || laserPS == null || _startDissolve)
                return;

            position += hitOffset;
            var distance = Vector3.Distance(transform.position, position);
            var forward = (position - transform.position).normalized;
            transform.forward = forward;
            // One particle per 2 * laserScale of length, rounded up. Distance 5 with scale 1 gives
            // 2.5, which RoundToInt rounds to 2; since 2 is below 2.5 the count becomes 3.
            particleCount = Mathf.RoundToInt(distance / (2 * laserScale));
            if (particleCount < distance / (2 * laserScale))
                particleCount++;
            particlesPositions = new Vector3[particleCount];
            AddParticles();
            laserMat.SetFloat("_Distance", distance);
            laserMat.SetVector("_EndPoint", position);
            // The hit effect sits hitDirectionOffset along the beam from the end point and faces
            // it; hit and flash systems start only if they are not already playing.
            if (Hit != null)
            {
                hitEffect.transform.position = position + forward * hitDirectionOffset;
                hitEffect.transform.LookAt(position);

                foreach (var hit in Hit)
                    if (!hit.isPlaying)
                        hit.Play();

                foreach (var flash in Flash)
                    if (!flash.isPlaying)
                        flash.Play();
            }
        }

        public void DisablePrepare()
        {
            // Unparents the beam so it keeps its world placement while it dissolves.
            transform.parent = null;
            dissolveTimer = 0f;
            _startDissolve = true;
            if (Flash != null && Hit != null)
            {
                foreach (var hit in Hit)
                    if (hit.isPlaying)
                        hit.Stop();

                foreach (var flash in Flash)
                    if (flash.isPlaying)
                        flash.Stop();
            }
        }

        /// <summary>
        /// flashEffect, hitEffect and a ParticleSystemRenderer on this object must be present, or
        /// this throws; material returns this renderer's own instance, so the values set here
        /// affect only this laser.
        /// </summary>
        protected void Awake()
        {
            laserPS = GetComponent<ParticleSystem>();
            laserMat = GetComponent<ParticleSystemRenderer>().material;
            Flash = flashEffect.GetComponentsInChildren<ParticleSystem>();
            Hit = hitEffect.GetComponentsInChildren<ParticleSystem>();
            laserMat.SetFloat("_Scale", laserScale);
        }

        protected void Update()
        {
            if (_startDissolve)
            {
                dissolveTimer += Time.deltaTime;
                // The dissolve value grows five units per second, for example 0.2 after 0.04 s.
                laserMat.SetFloat("_Dissolve", dissolveTimer * 5f);
            }
        }

        /// <summary>
        /// Positions run along z from the origin in steps of 2 * laserScale, matching each
        /// particle's z size, so segments meet end to end; scale 1 gives z = 0, 2, 4.
        /// </summary>
        private void AddParticles()
        {
            particles = new ParticleSystem.Particle[particleCount];
            for (var i = 0; i < particleCount; i++)
            {
                particlesPositions[i] = new Vector3(0, 0, i * 2 * laserScale);
                particles[i].position = particlesPositions[i];
                particles[i].startSize3D = new Vector3(0.001f, 0.001f, 2 * laserScale);
                particles[i].startColor = laserColor;
            }
            laserPS.SetParticles(particles, particles.Length);
        }
    }
}
