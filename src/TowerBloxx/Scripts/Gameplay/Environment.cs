/*
 * Spawns the current stage's background scenery and particle effects each time the stage changes,
 * and hides or shows those effects when chroma key mode is toggled. Start subscribes to the
 * stage-change event and applies the current stage at once. Scenery objects pile up in one list as
 * children of this object. Effects are parented to the main camera and replaced on every stage.
 * OnDestroy destroys whatever both lists still hold and unsubscribes both handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;

using CalsaLio.API;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Environment : MonoBehaviour
    {
        private List<ParticleSystem> effects;
        private List<GameObject> environments;

        void Start()
        {
            // The lists are created before the first OnStageChange call below, because that call
            // adds to them.
            effects = new List<ParticleSystem>();
            environments = new List<GameObject>();

            GameEvents.OnStageChange += OnStageChange;
            OnStageChange(LevelController.Instance.GetCurrentStage());

            HApi.Development.OnChromakeyStateSwitched += OnChromakeyState;
        }

        void OnDestroy()
        {
            for (int i = 0; i < effects.Count; i++)
            {
                if (effects[i])
                    Destroy(effects[i].gameObject);
            }

            effects.Clear();

            for (int i = 0; i < environments.Count; i++)
            {
                if (environments[i])
                    Destroy(environments[i].gameObject);
            }

            environments.Clear();

            GameEvents.OnStageChange -= OnStageChange;
            HApi.Development.OnChromakeyStateSwitched -= OnChromakeyState;
        }

        private void OnStageChange(Config.Stage stage)
        {
            // With chroma key enabled, a stage change spawns nothing and the previous effects list
            // is kept as it is.
            if (!HApi.Development.IsChromakeyEnabled())
            {
                var camera = GameObject.FindGameObjectWithTag("MainCamera");

                if (stage.Environment)
                {
                    var env = Instantiate(stage.Environment, transform);
                    // A zero-duration tween shifts the scenery up by the camera's current height
                    // immediately, so it sits relative to the view rather than to the world
                    // origin.
                    env.transform.DOMoveY(env.transform.position.y + camera.transform.position.y, 0);
                    env.transform.DOScale(Vector3.one, 0);
                    environments.Add(env);
                }

                for (int i = 0; i < effects.Count; i++)
                {
                    // Old effects are not destroyed here: looping is turned off and they are
                    // stopped so they can finish. Once cleared from the list, OnDestroy and chroma
                    // key toggling no longer reach them.
                    effects[i].loop = false;
                    effects[i].Stop();
                }

                effects.Clear();

                for (int i = 0; i < stage.Effects.Length; i++)
                {
                    var effect = Instantiate(stage.Effects[i], camera.transform).GetComponent<ParticleSystem>();
                    effects.Add(effect);
                }
            }
        }

        private void OnChromakeyState(Color color, bool enabled)
        {
            if (enabled)
            {
                for (int i = 0; i < effects.Count; i++)
                {
                    effects[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < effects.Count; i++)
                {
                    effects[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
