using UnityEngine;

// Switched on by LevelAnimation when the intro hands control back.
public class LoadChapter : MonoBehaviour {
}
