/*
 * Steers a Player subclass by mouse drag. While the game is running and the button is held, the
 * offset from the press point sets a flat XZ direction that the rotation follows. Dropping to y ≤
 * 0.1 plays a particle effect, switches to the main menu and reports game over a second later.
 * LateUpdate keeps the camera 20 units behind on Z. Collisions mark the other Player as last hit
 * by this one, set its timer and layer, and push this body along that player's direction.
 */
using UnityEngine;

public class MyPlayer : Player
{
    private Vector3 previousPos;
    private Vector3 currentPos;

    void Start()
    {
        init();
    }

    void Update()
    {
        if (GameManager.instance.gameState != GameStates.IN_GAME)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            previousPos = Input.mousePosition;

            if (GameManager.instance.gameState == GameStates.MAIN_MENU)
                return;
        }

        if (GameManager.instance.gameState == GameStates.IN_GAME)
        {
            if (Input.GetMouseButton(0))
            {
                currentPos = Input.mousePosition;
                float deltaX = (currentPos - previousPos).x;
                // Screen Y maps to world Z, so dragging upward moves the player forward.
                float deltaZ = (currentPos - previousPos).y;

                deltaX *= .2f;
                deltaZ *= .2f;

                // Normalizing leaves only the drag angle; a drag of (30, 40) pixels gives
                // direction (0.6, 0, 0.8).
                Vector2 mouseVector = new Vector2(deltaX, deltaZ).normalized;

                direction = new Vector3(mouseVector.x, 0, mouseVector.y);


            }
            else if (Input.GetMouseButtonUp(0))
            {


            }
        }

        SetRotation(direction);

        if (transform.position.y <= 0.1f)
        {
            _particleSystem.gameObject.transform.position = new Vector3(transform.position.x, .1f, transform.position.z);
            _particleSystem.Play();
            Invoke("delayedGameOver", 1);
            // Leaving IN_GAME makes later Updates return early, so this block and the game-over
            // call are scheduled once.
            GameManager.instance.gameState = GameStates.MAIN_MENU;
        }


    }

    void LateUpdate()
    {
        Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z - 20);
    }

    void delayedGameOver()
    {
        GameManager.instance.gameOver(false);
    }

    public void resetPosition(Vector3 startPos)
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Zeroing velocity and going kinematic keep physics from moving the body while it is
        // placed.
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = startPos;
        direction = Vector3.right;
        SetRotation(direction);
        transform.eulerAngles = new Vector3(0, 90, 0);
        Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z - 20);
    }

    public override void OnCollisionEnter(Collision collision)
    {
        // This local hides the inherited direction field; it stays zero when the other object has
        // no Player, making the impulse zero.
        Vector3 direction = Vector3.zero;

        if (collision.gameObject.GetComponent<Player>() != null)
        {
            collision.gameObject.GetComponent<Player>().lastBeenHitBy = this;
            collision.gameObject.GetComponent<Player>().canDropTimer = 2;
            collision.gameObject.GetComponent<Player>().gameObject.layer = 9;
            direction = collision.gameObject.GetComponent<Player>().direction;
        }

        _rigidbody.AddForce(direction * hitPower, ForceMode.Impulse);
    }



}
