/*
 * Lets an item be dragged with the mouse and dropped into a free inventory slot, a free chest slot
 * or a cauldron; otherwise it snaps back. During a drag the item sits under the object named
 * "Dragged", and every cauldron-tagged object plays "Active", then switches back to "Idle" on
 * drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform _draggingPlane;
    private CanvasGroup _canvasGroup;
    private Transform _originalParent;
    private Vector2 _originalPosition;
    private Transform _dragged;
    private GameObject[] cauldrons;

    void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        // An object named "Dragged" must exist when this wakes, or reading its transform throws.
        _dragged = GameObject.Find("Dragged").transform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _draggingPlane = transform as RectTransform;
        // With raycasts off, pointerEnter at drop reports what lies under the item rather than the
        // item itself.
        _canvasGroup.blocksRaycasts = false;
        // Parent and local position are saved so that a failed drop can restore them.
        _originalParent = transform.parent;
        _originalPosition = transform.localPosition;
        transform.SetParent(_dragged);
        transform.localPosition = Vector2.zero;
        cauldrons = GameObject.FindGameObjectsWithTag("Cauldron");

        foreach (var cauldron in cauldrons)
        {
            Animator animator2 = cauldron.GetComponent<Animator>();
            if (animator2 != null)
            {
                animator2.Play("Active");
            }
            else
            {
                Debug.LogWarning("Animator component not found on Cauldron object: " + cauldron.name);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Places the item at the mouse's screen pixel position on each drag event.
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        cauldrons = GameObject.FindGameObjectsWithTag("Cauldron");

        foreach (var cauldron in cauldrons)
        {
            Animator animator2 = cauldron.GetComponent<Animator>();
            if (animator2 != null)
            {
                animator2.Play("Idle");
            }
            else
            {
                Debug.LogWarning("Animator component not found on Cauldron object: " + cauldron.name);
            }
        }
        _canvasGroup.blocksRaycasts = true;

        // Проверка на столкновение с слотом
        if (eventData.pointerEnter != null)
        {
            Slot slot = eventData.pointerEnter.GetComponent<Slot>();
            if (slot != null && !slot.IsOccupied())
            {
                transform.SetParent(slot.transform);
                transform.localPosition = Vector2.zero;
                return;
            }
            
            ChestSlot chestSlot = eventData.pointerEnter.GetComponent<ChestSlot>();
            if (chestSlot != null && !chestSlot.IsOccupied())
            {
                transform.SetParent(chestSlot.transform);
                transform.localPosition = Vector2.zero;
                return;
            }
        }

        // Проверка на столкновение с котлом
        RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit.collider != null && hit.collider.CompareTag("Cauldron"))
            {
                Cauldron cauldron = hit.collider.GetComponent<Cauldron>();
                if (cauldron != null)
                {
                    Debug.Log("Перетащен предмет в котел");
                    cauldron.AddItem(GetComponent<Item>());
                    // The item is only hidden, not destroyed; Cauldron later destroys it or
                    // returns a copy when mixing.
                    gameObject.SetActive(false);
                    return;
                }
            }
        }
        transform.SetParent(_originalParent);
        transform.localPosition = _originalPosition;
    }
}
