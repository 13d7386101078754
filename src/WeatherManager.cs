/*
 * The run's weather: the fog effect and the rain particles, moved along with the runner.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
    public static WeatherManager Instance;
    public Behaviour noiseFog;
    public ParticleSystem rainParticle;

    void Awake()
    {
        Instance = this;
    }
}
