/*
 * Drives a physics-moved cell whose size-related physics follow its mass. OnEnable names the
 * object after agarID, gives it a random mass and starts a once-per-second decay. FixedUpdate
 * pushes the body along direction with a constant force. While the cell is visible, FixedUpdate
 * also refreshes size and drag each step; while hidden, the decay repeater does it instead.
 * OnDisable stops the repeater and resets the fields for reuse, and two GUI buttons push the body
 * for testing.
 */
using UnityEngine;

public class DenemePlayer : MonoBehaviour
{

    #region Public Variables

    public GameObject playerPrefab;

    #endregion

    #region Private Variables


    /// <summary>
    /// Each decay tick removes mass/200, so a mass of 100 drops to 99.5.
    /// </summary>
    private static float decayCoefficient = 200;
    private static float reMergeTime = 20;
    private static float splitTreshold = 20;
    private static float ejectTreshold = 15;
    private static float startMass = 10;
    private static float moveForce = 15;
    private static float dragMultiplier = 6;
    private static float massEjectForce = 15000;
    private static float splitAttackForce = 6500;
    private static float virusSplitForce = 500;
    private static float joinForce = 25;
    private static float dragPowerMultiplier = 0.35f;

    public string agarID = string.Empty;

    public float totalMass = 1;
    public float mass = 1;
    private float massPrevious = 1;

    Rigidbody rb;


    [HideInInspector]
    public bool eatable = true;

    private bool onScreen = true;
    [HideInInspector]
    public Vector3 direction;
    public string playerName = string.Empty;

    bool isPlayer;
    int aiEjectLooperCount;

    #endregion

    #region Stuff

    public GameObject massText;

    public GameObject ejectedMass;

    public GameObject attackPath;

    public Transform spawnPoint;

    public Transform pathCheckLocation1;
    public Transform pathCheckLocation2;
    public Transform pathCheckLocation3;
    public Transform pathPivotPoint;

    #endregion

    void Start()
    {

    }

    void OnEnable()
    {
        rb = GetComponent<Rigidbody>();
        gameObject.name = agarID;
        // With int arguments Random.Range excludes the upper bound, so the mass is 5 to 49.
        mass = Random.Range(5, 50);

        // Runs updateSizeRepeater at once and then every second until CancelInvoke in OnDisable.
        InvokeRepeating("updateSizeRepeater", 0, 1);
    }

    void OnGUI()
    {
        if (GUILayout.Button("deneme"))
        {
            goToDirection(Vector3.forward);
        }

        if (GUILayout.Button("deneme"))
        {
            rb.AddForce(Vector3.forward * -10, ForceMode.Impulse);
        }
    }

    void OnDisable()
    {
        CancelInvoke();
        direction = Vector3.zero;
        mass = 1;
        totalMass = 1;
        agarID = "00000";
        name = "00000";
        isPlayer = false;

        if (massText)
        {
            massText.SetActive(false);
        }

        // Mass was just set to 1, so this reapplies scale and drag unless massPrevious already
        // equals 1.
        updateSize();
    }

    public string getID()
    {
        return agarID;
    }

    public string playerStart()
    {
        isPlayer = true;
        mass = startMass;

        if (massText)
        {
            massText.SetActive(true);
        }

        return agarID;
    }

    private void FixedUpdate()
    {
        // Visible cells resize every physics step; hidden ones rely on the once-per-second
        // repeater.
        if (onScreen)
        {
            updateSize();
        }

        Debug.Log(direction.normalized * moveForce + " ---- " + rb.velocity);
        // Normalizing keeps the push at moveForce whatever the input length; a zero direction
        // normalizes to zero and applies no force.
        rb.AddForce(direction.normalized * moveForce);
        totalMass = mass;

    }
    private void updateSizeRepeater()
    {
        mass -= mass / decayCoefficient;

        if (!onScreen)
        {
            updateSize();
        }
    }

    private void updateSize()
    {
        // Comparing against massPrevious skips the scale and drag work when mass is unchanged.
        if (massPrevious != mass)
        {
            transform.localScale = new Vector3(.6f, .6f, .6f);
            updateDrag();

            // update mass
            massPrevious = mass;
        }
    }

    private void updateDrag()
    {
        // With the fixed 0.6 scale, drag is 6 × 0.6^0.35 ≈ 5.02, and the next line sets rigidbody
        // mass to about 1.0.
        rb.drag = dragMultiplier * (Mathf.Pow(transform.localScale.x, dragPowerMultiplier));
        rb.mass = rb.drag / 5;
    }

    void OnBecameVisible()
    {
        onScreen = true;
    }

    void OnBecameInvisible()
    {
        onScreen = false;
    }

    public void addMass(float value)
    {
        mass += value;
    }

    public void goToDirection(Vector3 directionValue)
    {
        direction = directionValue;
        updateAttackPath(direction);
    }

    public void updateAttackPath(Vector3 directionValue)
    {
        // A zero direction keeps the previous path rotation.
        if (directionValue != Vector3.zero)
        {
            Quaternion rotation = Quaternion.identity;
            // Turns the path so its local +X axis points along the given direction.
            rotation.SetFromToRotation(Vector3.right, directionValue);
            attackPath.transform.localRotation = rotation;
        }

    }
}
