using UnityEngine;

/// <summary>
/// Input of the player's own actor: a tap on the ground (not on the UI) walks there.
/// </summary>
public class CharacterInput : MonoBehaviour
{
    private Actor m_actor;

    public void Init()
    {
        m_actor = GetComponent<Actor>();
    }

    void Update()
    {
        if (m_actor == null || m_actor != PLAYER.CurrentActor || !Input.GetMouseButtonDown(0))
            return;

        // A touch that NGUI took belongs to the UI.
        if (UICamera.hoveredObject != null)
            return;

        Camera camera = Singleton<ZooGameCamera>.inst.mainCamera != null ? Singleton<ZooGameCamera>.inst.mainCamera : Camera.main;
        if (camera == null)
            return;

        Vector3 point;
        if (Singleton<MapManager>.inst.RaycastGround(camera.ScreenPointToRay(Input.mousePosition), out point))
        {
            PLAYER.input_point = point;
            NET.GAME_REQ.Move(point);
        }
    }
}
