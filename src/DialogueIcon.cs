using UnityEngine;

public class DialogueIcon : MonoBehaviour
{
    public float activationDistance = 2f; // Расстояние для активации диалога
    public GameObject dialogueIcon; // Иконка диалога
    public GameObject dialogueButton;
    
    public Transform player; // Ссылка на игрока

    private void FixedUpdate()
    {
        // Проверка расстояния между NPC и игроком
        float distance = Vector2.Distance(transform.position, player.position);
        // The bound is inclusive, so at exactly activationDistance the icon and button show.
        if (distance <= activationDistance)
        {
            dialogueIcon.SetActive(true);
            dialogueButton.SetActive(true);
        }
        else
        {
            dialogueIcon.SetActive(false);
            dialogueButton.SetActive(false);
        }
    }
}
