using UnityEngine;

/// <summary>
/// The 3D character shown on a character or job panel: ReplacePreview builds the model again,
/// of the player's character with its look and weapons, or of the job given to
/// EnableCreateModelByJob; dragging turns it.
/// </summary>
public class EquipCharViewer : MonoBehaviour
{
    public float RotateSpeed = 0.5f;

    string mJobName;
    GameObject mModel;

    /// <summary>From now on the viewer shows a model of that job instead of the player's character.</summary>
    public void EnableCreateModelByJob(string jobName)
    {
        mJobName = jobName;
        ReplacePreview();
    }

    public void ReplacePreview()
    {
        if (mModel != null)
            Destroy(mModel);
        Share.Actor_Info info = PLAYER.CurrentActorInfo;
        if (info == null)
            return;
        string job = string.IsNullOrEmpty(mJobName) ? info.jobID : mJobName;
        mModel = ZooUtil.MakePreviewCharacter(job, PLAYER.GetCharacterEquipInfo(), transform, true, true);
    }

    void OnEnable()
    {
        UIEventListener.Get(gameObject).onDrag = OnDrag;
        ReplacePreview();
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
        if (mModel != null)
            mModel.transform.Rotate(0f, -delta.x * RotateSpeed, 0f);
    }
}
