/*
 * Shows the linked driver's remaining bullets as a row of inline sprite tags in either the left or
 * the right text field, and shows its skin sprite as the profile picture. While enabled it polls
 * every 0.1 seconds and only rewrites the text when the built string has changed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AttackDriverButtonController : MonoBehaviour {
    public AttackDriverController AttackDriver;
    public TextMeshProUGUI TextMeshLeft;
    public TextMeshProUGUI TextMeshRight;
    TextMeshProUGUI _textMesh;
    public Image ProfileImg;
    public bool AlignLeft;
    string _stringCache;

    const string BulletTag = "<sprite=\"Icons\" name=\"Bullet\">";
    const string VisorTag = "<sprite=\"Icons\" name=\"Visor\">";
    // Use this for initialization
    void Start() {
        if (AlignLeft) {
            TextMeshRight.gameObject.SetActive(false);
            _textMesh = TextMeshLeft;
        } else {
            TextMeshLeft.gameObject.SetActive(false);
            _textMesh = TextMeshRight;
        }
        GetComponent<Button>().onClick.AddListener(OnClickShoot);
        UpdateIcon();
        // The driver's skin index picks the sprite out of the shared prefab list's driver images.
        var skin = PrefabList.Instance.DriverImages[AttackDriver.SkinIndex];
        ProfileImg.sprite = skin;
    }

    void OnEnable() {
        InvokeRepeating("UpdateIcon", 0.1f, 0.1f);
    }

    void OnDisable() {
        CancelInvoke("UpdateIcon");
    }

    void OnClickShoot() {
        Debug.LogWarning("this button doesnt shoot anymore");
        UpdateIcon();
    }

    void UpdateIcon() {
        string bulletIcons = string.Empty;
        for (int i = 0; i < AttackDriver.Bullets; i++) {
            bulletIcons += BulletTag;
        }
        // _stringCache starts null, so the first poll always writes, even an empty string for 0
        // bullets; 3 bullets build three BulletTag copies in a row.
        if (bulletIcons == _stringCache)
            return;
        _stringCache = bulletIcons;
        _textMesh.text = bulletIcons;
    }
}
