// Stands in for Pixelnest's BulletML for Unity: only the bullet manager's difficulty, which the game
// raises per level. No bullet patterns are run.
using UnityEngine;

namespace Pixelnest.BulletML
{
    public class BulletManagerScript : MonoBehaviour
    {
        public static BulletManagerScript Instance { get; private set; }

        /// <summary>Scales bullet patterns; 1 is normal.</summary>
        public float gameDifficulty = 1f;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
