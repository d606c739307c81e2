/*
 * Keeps an orthographic camera centred between two tracked characters and zooms it with their
 * distance. Each frame it also moves edge colliders and frame objects to the visible borders.
 * Start picks the pair from the game mode, so Update relies on Start having set both references.
 * In the single-character modes both references are the same object, so the distance is zero and
 * the camera follows that character.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    #region Private&Serialize Variables
    //two object to calculate the distance between them and our requirements
    private GameObject playerOne;
    private GameObject playerTwo;
    //camera constatn distance
    [SerializeField]
    private float cameraConst;
    //zoom speed for each meter
    [SerializeField]
    private float zoomSpeed;
    //the max size for camera
    [SerializeField]
    private float zoomOut;

    #endregion

    #region PublicVariables
    //the offset value from the center of two players
    [Range(-10, 10)]
    public float offsetOnY = 0;
    #endregion

    #region ModifyTheCamera
    Camera camera;
    [SerializeField]
    BoxCollider2D leftEdge;
    [SerializeField]
    BoxCollider2D rightEdge;
    [SerializeField]
    GameObject frameTop;
    [SerializeField]
    GameObject frameBottom;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        camera = GetComponent<Camera>();
        switch (GameManager.gameManager.gameMode)
        {
            case whichCharacter.Shorty:
                {
                    playerOne = GameManager.gameManager.Shorty;
                    playerTwo = GameManager.gameManager.Shorty;
                    break;
                }
            case whichCharacter.Tally:
                {
                    playerOne = GameManager.gameManager.Tally;
                    playerTwo = GameManager.gameManager.Tally;
                    break;
                }
            case whichCharacter.Both:
                {
                    playerOne = GameManager.gameManager.Tally;
                    playerTwo = GameManager.gameManager.Shorty;
                    break;
                }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Midpoint written as half the span plus the minimum, which equals the average: for x
        // values 2 and 8, (8 - 2) / 2 + 2 = 5.
        float newX = (Mathf.Max(playerOne.transform.position.x,
             playerTwo.transform.position.x) - Mathf.Min(playerOne.transform.position.x,
              playerTwo.transform.position.x)) / 2 + Mathf.Min(playerOne.transform.position.x,
               playerTwo.transform.position.x);

        float newY = (Mathf.Max(playerOne.transform.position.y,
             playerTwo.transform.position.y) -
             Mathf.Min(playerOne.transform.position.y,
              playerTwo.transform.position.y)) / 2
               + Mathf.Min(playerOne.transform.position.y,
                playerTwo.transform.position.y);
        newY += offsetOnY;

        // Z is set to -10 every frame instead of keeping the earlier z.
        transform.position = new Vector3(newX, newY, -10);

        float distance = Vector2.Distance(playerOne.transform.position, playerTwo.transform.position);
        // Size changes only while the target stays below zoomOut; once it would reach or pass it,
        // the size keeps its last value. For cameraConst 5, zoomSpeed 0.5 and distance 6, the
        // target is 5 + 3 = 8.
        if (cameraConst + distance * zoomSpeed < zoomOut)
        {
            camera.orthographicSize = cameraConst + (distance * zoomSpeed);
        }

        // Runs after the size change so the borders match this frame's view.
        AdjustCollider();
    }

    private void AdjustCollider()
    {
        // Viewport corners (0,0), (1,1) and (1,0) mapped to world space give the left, right, top
        // and bottom borders of the view.
        Vector2 leftDownCorner = camera.ViewportToWorldPoint(new Vector3(0, 0, camera.nearClipPlane));
        Vector2 rightUpCorner = camera.ViewportToWorldPoint(new Vector3(1, 1, camera.nearClipPlane));
        Vector2 rightDownCorner = camera.ViewportToWorldPoint(new Vector3(1, 0, camera.nearClipPlane));
        float height = rightUpCorner.y - rightDownCorner.y;
        // Edge colliders are 1 unit wide and as tall as the view, centred vertically on the
        // camera.
        leftEdge.size = new Vector2(1, height);
        rightEdge.size = new Vector2(1, height);
        leftEdge.transform.position = new Vector2(leftDownCorner.x, transform.position.y);
        rightEdge.transform.position = new Vector2(rightDownCorner.x, transform.position.y);

        // Only y comes from the view here, half a unit inside the top and bottom borders.
        frameTop.transform.position = new Vector2(frameTop.transform.position.x, rightUpCorner.y - 0.5f);
        frameBottom.transform.position = new Vector2(frameTop.transform.position.x, rightDownCorner.y + 0.5f);
    }
}
