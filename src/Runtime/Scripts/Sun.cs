/*
 * Turns a Light's transform every frame about the axis given by motionVector, after starting from
 * a random angle along that same vector. It sets the light's intensity from how far the light
 * points downward and broadcasts its forward direction to static event listeners every frame. With
 * motionVector left at zero, its angles are set to zero and it never moves.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class Sun : MonoBehaviour
{
    [SerializeField] Light _light;
    [SerializeField] float _rotationSpeed = 2f;
    [SerializeField] bool dynamicIntensity = false;
    [SerializeField] float maxIntensity = 1.5f;
    [SerializeField] Vector3 motionVector = Vector3.zero;
    public static event Action<Vector3> OnSunRotation;

    void Awake()
    {
        _light = GetComponent<Light>();
    }

    // Start is called before the first frame update
    void Start()
    {
        RandomizeEuler();
    }

    // Update is called once per frame
    void Update()
    {
        // Normalizing makes the speed independent of motionVector's length: (0,2,0) and (0,1,0)
        // both turn by _rotationSpeed degrees per second.
        Rotate(motionVector.normalized * _rotationSpeed * Time.deltaTime);
        UpdateDynamicLighting();
        AnnounceRotation();
    }

    protected float GetDynamicIntensity()
    {
        // This is the dot product of straight down with the light's forward. Aiming straight down
        // gives 1, so maxIntensity (1.5 by default); level gives 0; upward directions go negative
        // and clamp to 0.
        return Mathf.Clamp01(Vector3.Dot(Vector3.down, transform.forward)) * maxIntensity;
    }

    protected virtual void UpdateDynamicLighting()
    {
        if (dynamicIntensity)
        {
            _light.intensity = GetDynamicIntensity();
        }
        else
        {
            _light.intensity = maxIntensity;
        }
    }

    void Rotate(Vector3 vec)
    {
        transform.Rotate(vec);
    }

    void RandomizeEuler()
    {
        float randomEuler = UnityEngine.Random.Range(0f, 360f);
        // Each component of motionVector scales the random angle, so (1,0,0) with a roll of 90
        // gives eulerAngles (90,0,0).
        Vector3 finalEuler = motionVector * randomEuler;
        transform.eulerAngles = finalEuler;
    }

    void AnnounceRotation()
    {
        OnSunRotation?.Invoke(transform.forward);
    }
}
