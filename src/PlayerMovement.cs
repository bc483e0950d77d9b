using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

    //on défini des paramètres 
    public float moveSpeed;
    public Rigidbody2D rb;
    public Animator anim;

    private float horizontalInputTimer;
    private float verticalInputTimer;
    private float horizontalInputDelay = 0.1f;
    private float verticalInputDelay = 0.1f;

    //on définit des variables internes 
    private Vector2 moveDirection;
    private Vector2 lastMoveDirection;
    private bool canUpdateLastMoveDirection = true;

    // La fonction Update est appelée à chaque frame
    private void Update()
    {
        ProcessInputs();
        Animate();
    }

    // La fonction FixedUpdate est appelée à intervalles réguliers et fixes, on l'utilise pour load un moment les données du joueur dans move calc
    private void FixedUpdate()
    {
        MoveCalc();
    }

    // Processinputs fait une vérification des mouvements du joueur à chaque Update en fonction des axes horizontal et vertical
    private void ProcessInputs()
    {
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveY = Input.GetAxisRaw("Vertical");

        // On mets a jour la direction de la derniere dérection pour l'animation
        if (moveX == 0 && moveY == 0 && (moveDirection.x != 0 || moveDirection.y != 0))
        {
            if (canUpdateLastMoveDirection)
            {
                lastMoveDirection = moveDirection;
                canUpdateLastMoveDirection = false;
                // Limits the recorded last direction to one update per 0.1 s.
                StartCoroutine(EnableUpdateCoroutine());
            }
        }

        // Normalized so a diagonal (1, 1) becomes about (0.71, 0.71) and moves no faster than a
        // straight line.
        moveDirection = new Vector2(moveX, moveY).normalized;
    }

    private System.Collections.IEnumerator EnableUpdateCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        canUpdateLastMoveDirection = true;
    }

    // Moveclac permet que le joueur bouge 
    private void MoveCalc()
    {
        rb.velocity = new Vector2(moveDirection.x * moveSpeed, moveDirection.y * moveSpeed);
    }

    // Animation du joueur 
    private void Animate()
    {
        anim.SetFloat("AnimMoveX", moveDirection.x);
        anim.SetFloat("AnimMoveY", moveDirection.y);
        anim.SetFloat("AnimMoveMagnitude", moveDirection.magnitude);
        anim.SetFloat("AnimLastMoveX", lastMoveDirection.x);
        anim.SetFloat("AnimLastMoveY", lastMoveDirection.y);
    }

    /// <summary>
    /// Paired with DivideSpeed: 5 becomes 10 and then back to 5.
    /// </summary>
    public void DoubleSpeed()
    {
        moveSpeed = moveSpeed * 2;
    }

    public void DivideSpeed()
    {
        moveSpeed = moveSpeed / 2;
    }
}
