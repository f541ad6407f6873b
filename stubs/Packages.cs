// Stand-ins for the outside packages the scripts use: CoverShooter (characters) and ControlFreak2 (touch input).
using System.Collections.Generic;
using UnityEngine;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
        public float MaxHealth = 100;

        public void Heal(float amount) => Health = System.Math.Clamp(Health + amount, 0, MaxHealth);
    }

    public class CharacterMotor : MonoBehaviour { }

    public class Actor : MonoBehaviour
    {
        public int Side;
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(); // the host holds and releases keys

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }
}
