// Stand-in for the Paragon AI asset: the scene's AI controller, which passes sounds to the agents.
using System;
using UnityEngine;

namespace ParagonAI
{
    public class ControllerScript : MonoBehaviour
    {
        public static ControllerScript Instance;

        void Awake()
        {
            Instance = this;
        }

        public void CreateSound(Vector3 pos, float radius, int[] teams)
        {
            foreach (BaseScript agent in FindObjectsOfType<BaseScript>())
            {
                if (Array.IndexOf(teams, agent.myTeamID) >= 0 && Vector3.Distance(agent.transform.position, pos) <= radius)
                {
                    agent.HearSound(pos);
                }
            }
        }
    }
}
