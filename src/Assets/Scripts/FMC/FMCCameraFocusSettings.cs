/*
 * Holds one camera focus request, routing a single constructor value to either the perspective
 * field of view or the orthographic size, plus an offset and duration.
 */
using UnityEngine;

public sealed class FMCCameraFocusSettings
{
    public enum CamType
    {
        Pers,
        Ortho
    }

    public CamType _camType = CamType.Ortho;
    
    public Vector3 focus_offest = Vector3.zero;
    
    public float camera_fov = 70f;
    
    public float camera_ortho = 70f;

    public float focus_duration = 5f;

    public float fov_lerp_rate = 10f;

    public FMCCameraFocusSettings(CamType _type, float FovOrOrthoValue, Vector3 offest, float duration = 5f)
    {
        _camType = _type;

        if (_type == CamType.Pers)
        {
            camera_fov = FovOrOrthoValue;
        }
        else
        {
            // Orthographic focus drops the offset's height, so (2, 3, 1) is stored as (2, 0, 1).
            offest.y = 0f;
            camera_ortho = FovOrOrthoValue;
        }
        

        focus_offest = offest;
        
        focus_duration = duration;
    }
}
