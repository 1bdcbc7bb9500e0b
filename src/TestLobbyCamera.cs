/*
 * Pans and zooms an orthographic lobby camera from input and turns a short tap into a unit
 * placement on the ground. _status becomes DOWN on first contact, SCROLL once a drag passes
 * THRESHOLD, and ZOOM with two fingers. A release while still DOWN raycasts the press point and
 * passes the hit to TestLobbyUI.AddUnit. Panning is clamped to a fixed X/Z box, and zooming never
 * widens the view past the orthographic size read in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestLobbyCamera : MonoBehaviour
{
    private Vector2 _oldTouchVector;
    private float _oldTouchDistance;
    /// <summary>
    /// Slot 0 holds the last single-finger or first-finger position. Slot 1 is set only during a
    /// pinch, which lets a following one-finger frame know it comes after a pinch.
    /// </summary>
    private Vector2?[] _oldTouchPositions = { null, null };
    private Vector3? _oldMousePosition;
    private Vector3 _unitPos = new Vector3();
    private Camera _camera;
    private float _orthographicSize;
    private enum STATUS {
        NONE,
        DOWN,
        SCROLL,
        ZOOM
    }
    private STATUS _status;
    private float THRESHOLD;

    private const float CAM_MIN_X = -40f;
    private const float CAM_MAX_X = 69f;
    private const float CAM_MIN_Z = -57f;
    private const float CAM_MAX_Z = 25f;

    private void Start () {
        _camera = GetComponent<Camera>();
        _orthographicSize = _camera.orthographicSize;
        _status = STATUS.NONE;
        // One percent of the screen width in pixels, e.g. 10.8 on a 1080-wide screen. Moves
        // shorter than this still count as a tap.
        THRESHOLD = Screen.width / 100f;
    }

    private void Update () {
        UpdateTouch();
    }

    private void UpdateMouse()
    {
        if (!Input.GetMouseButton(0))
        {
            if (_status == STATUS.DOWN)
            {
                // A release while still DOWN counts as a tap. The placement uses the press
                // position, not the release position.
                if (GetMousePosition((Vector3)_oldMousePosition, out _unitPos))
                {
                    TestLobbyUI.Instance.AddUnit(_unitPos);
                }                
            }
            _oldMousePosition = null;
            _status = STATUS.NONE;
            return;
        }

        // Presses that start over UI elements are ignored, so they neither scroll nor place units.
        if (EventSystem.current.IsPointerOverGameObject()) return;

        if (_oldMousePosition == null)
        {
            _oldMousePosition = Input.mousePosition;
            _status = STATUS.DOWN;
            return;
        }

        Vector3 mousePosition = Input.mousePosition;

        if (_status == STATUS.DOWN)
        {
            if ((mousePosition - (Vector3)_oldMousePosition).magnitude < THRESHOLD) return;
        }

        // Scaling the pixel delta by orthographicSize / pixelHeight * 2 converts it to world
        // units, because the visible height is twice the orthographic size. For example, dragging
        // 100 px on a 1000 px view with size 10 moves the camera 2 units. Using old minus new
        // moves the camera against the drag so the ground follows the pointer.
        transform.position += transform.TransformDirection((((Vector3)_oldMousePosition - mousePosition) * _camera.orthographicSize / _camera.pixelHeight) * 2);
        // Clamps X and Z to the fixed box; the camera's height is kept.
        float x = Mathf.Min(Mathf.Max(transform.position.x, CAM_MIN_X), CAM_MAX_X);
        float z = Mathf.Min(Mathf.Max(transform.position.z, CAM_MIN_Z), CAM_MAX_Z);
        transform.position = new Vector3(x, transform.position.y, z);
        _oldMousePosition = mousePosition;
        _status = STATUS.SCROLL;
    }

    private void UpdateTouch()
    {
        if (Input.touchCount == 0)
        {
            if (_status == STATUS.DOWN)
            {
                // Only a release that is still DOWN places a unit, so ending a drag or a pinch
                // places nothing.
                if (_oldTouchPositions[0] != null)
                {
                    if (GetMousePosition((Vector2)_oldTouchPositions[0], out _unitPos))
                    {
                        TestLobbyUI.Instance.AddUnit(_unitPos);
                    }
                }
            }            
            _oldTouchPositions[0] = null;
            _oldTouchPositions[1] = null;
            _status = STATUS.NONE;
            return;
        }
        else if (Input.touchCount == 1)
        {
            // Touches over UI, and touches that have just ended or been canceled, return without
            // changing any state.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) ||
                Input.GetTouch(0).phase == TouchPhase.Ended ||
                Input.GetTouch(0).phase == TouchPhase.Canceled) return;

            // Starts a fresh drag on first contact, or when slot 1 is still set because a pinch
            // just lost a finger. In the pinch case the status becomes SCROLL, so lifting the last
            // finger does not place a unit.
            if (_oldTouchPositions[0] == null || _oldTouchPositions[1] != null)
            {
                _status = (_oldTouchPositions[1] == null) ? STATUS.DOWN : STATUS.SCROLL;
                _oldTouchPositions[0] = Input.GetTouch(0).position;
                _oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 touchPosition = Input.GetTouch(0).position;
                if (_status == STATUS.DOWN)
                {
                    if ((touchPosition - (Vector2)_oldTouchPositions[0]).magnitude < THRESHOLD) return;
                }

                transform.position += transform.TransformDirection((((Vector3)_oldTouchPositions[0] - (Vector3)touchPosition) * _camera.orthographicSize / _camera.pixelHeight) * 2);
                float x = Mathf.Min(Mathf.Max(transform.position.x, CAM_MIN_X), CAM_MAX_X);
                float z = Mathf.Min(Mathf.Max(transform.position.z, CAM_MIN_Z), CAM_MAX_Z);
                transform.position = new Vector3(x, transform.position.y, z);
                _oldTouchPositions[0] = touchPosition;
                _status = STATUS.SCROLL;
            }
        }
        else
        {
            _status = STATUS.ZOOM;
            // The first pinch frame only records both positions and their distance; scaling starts
            // on the next frame.
            if (_oldTouchPositions[1] == null)
            {
                _oldTouchPositions[0] = Input.GetTouch(0).position;
                _oldTouchPositions[1] = Input.GetTouch(1).position;
                _oldTouchVector = (_oldTouchPositions[0] - _oldTouchPositions[1]).Value;
                _oldTouchDistance = _oldTouchVector.magnitude;
            }
            else
            {
                Vector2[] newPositions =
                {
                    Input.GetTouch(0).position,
                    Input.GetTouch(1).position
                };

                Vector2 newVector = newPositions[0] - newPositions[1];
                float newTouchDistance = newVector.magnitude;
                // The size is scaled by old over new distance. Fingers spreading from 200 to 400
                // px halve the size and zoom in. Min caps the size at the value read in Start, so
                // pinching can never show more than the starting view.
                _camera.orthographicSize = Mathf.Min(_camera.orthographicSize * (_oldTouchDistance / newTouchDistance), _orthographicSize);

                _oldTouchPositions[0] = newPositions[0];
                _oldTouchPositions[1] = newPositions[1];
                _oldTouchVector = newVector;
                _oldTouchDistance = newTouchDistance;
            }
        }
    }

    private bool GetMousePosition(Vector3 input, out Vector3 res)
    {
        // Casts the ray through Camera.main rather than _camera and only hits colliders on layer 8
        // (mask 1 << 8). A hit is flattened to y = 0; a miss returns false with a zero vector.
        Ray ray = Camera.main.ScreenPointToRay(input);
        RaycastHit hitInfo;
        if (!Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1 << 8))
        {
            res = Vector3.zero;
            return false;
        }
        else
        {
            res = hitInfo.point;
            res.y = 0f;
            return true;
        }
    }
}
