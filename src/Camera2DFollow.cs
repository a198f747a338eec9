/*
 * Moves the camera horizontally toward a target, adding a look-ahead offset in the direction the
 * target last moved, while keeping its own height and depth offset. Until a target exists, Update
 * takes the controller's player as the target.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour
{
    
    public Transform target;
    public float damping = 1;
    public float lookAheadFactor = 3;
    public float lookAheadReturnSpeed = 0.5f;
    public float lookAheadMoveThreshold = 0.1f;

    private float m_OffsetZ;
    private Vector3 m_LastTargetPosition;
    private Vector3 m_CurrentVelocity;
    private Vector3 m_LookAheadPos;


    // Use this for initialization
    private void Start()
    {
        if (target == null)
        {
            return;
        }
        m_LastTargetPosition = target.position;
        // Only the z gap is kept, so the camera stays at its own depth.
        m_OffsetZ = (transform.position - target.position).z;
        // Detached so the camera moves on its own rather than with a parent.
        transform.parent = null;
    }

    void Update()
    {
        if (target == null)
        {
            // While no player exists, the Player getter logs an error on every frame. Once one is
            // found, the camera is set up as in Start and stays put for that frame.
            if(BattleController.Instance.Player != null)
            {
                target = BattleController.Instance.Player.gameObject.transform;
                m_LastTargetPosition = target.position;
                m_OffsetZ = (transform.position - target.position).z;
                transform.parent = null;

            }

            return;
        }
        // only update lookahead pos if accelerating or changed direction
        float xMoveDelta = (target.position - m_LastTargetPosition).x;

        // With a threshold of 0.1, a move of 0.3 to the right sets the look-ahead to (3, 0, 0). A
        // move of 0.05 eases it back toward zero at 0.5 units per second.
        bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

        if (updateLookAheadTarget)
        {
            m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
        }
        else
        {
            m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
        }

        Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;

        float lastY = transform.position.y;

        Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);
        // SmoothDamp takes about damping seconds to catch up. The y result is then thrown away, so
        // the camera never moves vertically.
        newPos.y = lastY;
        transform.position = newPos;

        m_LastTargetPosition = target.position;
    }
}
