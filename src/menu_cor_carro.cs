/*
 * Screen for choosing the player car's colour and name. Start loads the saved colour channels and
 * name from PlayerPrefs into Principal and onto the carro material. A click or touch on the
 * seletor_cores collider turns the hit's texture coordinate into a cell of a 12 by 20 colour table
 * and applies that colour, and OnGUI keeps an editable name field bound to
 * Principal.nomePrincipal. The OK object or Return saves the material's colour and the name, then
 * passes level to menu_goto_cene.go.
 */
using System;
using UnityEngine;

public class menu_cor_carro : MonoBehaviour
{
    /// <summary>
    /// Material whose _Color is both the preview and the value that gets saved; changing it affects
    /// every renderer that shares this material.
    /// </summary>
    public Material carro;
    /// <summary>
    /// botao_ok and seletor_cores are matched against raycast hits by their colliders, so each
    /// needs a Collider.
    /// </summary>
    public GameObject botao_ok;
    public GameObject seletor_cores;
    public string level;

    private void Start()
    {
        lePreferenciaCor();
    }

    private void lePreferenciaCor()
    {
        // A name Principal already holds is kept; only an empty one is filled from the saved
        // value, which reads as empty when nothing was saved.
        if (Principal.nomePrincipal == "")
        {
            Principal.nomePrincipal = PlayerPrefs.GetString("nome_principal");
        }
        // An unsaved channel reads as 1 (white). Parse and the ToString used on save both
        // follow the current culture, so the text round-trips on one machine.
        float r = float.Parse(PlayerPrefs.GetString("cor_carro_principal_R", "1"));
        float g = float.Parse(PlayerPrefs.GetString("cor_carro_principal_G", "1"));
        float b = float.Parse(PlayerPrefs.GetString("cor_carro_principal_B", "1"));
        // The three-argument Color constructor sets alpha to 1.
        Color color = new Color(r, g, b);
        Principal.corPrincipal = color;
        this.carro.SetColor("_Color", color);
    }

    private void gravaPreferenciaCor()
    {
        // The colour is read back from the material, not from Principal.corPrincipal; hitRay sets
        // both, so they match after a pick.
        Color color = this.carro.GetColor("_Color");
        PlayerPrefs.SetString("cor_carro_principal_R", color.r.ToString());
        PlayerPrefs.SetString("cor_carro_principal_G", color.g.ToString());
        PlayerPrefs.SetString("cor_carro_principal_B", color.b.ToString());
        PlayerPrefs.SetString("nome_principal", Principal.nomePrincipal);
    }

    /// <summary>
    /// True from a press on this object's own collider until release; OnMouseOver uses it to keep
    /// picking while the mouse drags.
    /// </summary>
    private bool mouseIsDown;
    private void OnMouseDown ( )
    {
        mouseIsDown = true;
    }
    private void OnMouseUp ( )
    {
        mouseIsDown = false;
    }

    /// <summary>
    /// Indexed as [row, column, channel], with 12 rows, 20 columns and RGB values from 0 to 1;
    /// hitRay treats row 0 as the top of the selector texture. The first two columns of every row
    /// hold the same colour.
    /// </summary>
    float[,,] matrizCores = new float[,,]{
        {   //row 0  
            {0f, 0f, 0f},
            {0f, 0f, 0f},
            {0f, 0f, 0f},
            {0, 0.2f, 0f},
            {0, 0.4f, 0f},
            {0, 0.6f, 0f},
            {0, 0.8f, 0f},
            {0, 1f, 0f},
            {0.2f, 0f, 0f},
            {0.2f, 0.2f, 0f},
            {0.2f, 0.4f, 0f},
            {0.2f, 0.6f, 0f},
            {0.2f, 0.8f, 0f},
            {0.2f, 1f, 0f},
            {0.4f, 0f, 0f},
            {0.4f, 0.2f, 0f},
            {0.4f, 0.4f, 0f},
            {0.4f, 0.6f, 0f},
            {0.4f, 0.8f, 0f},
            {0.4f, 1f, 0f},
        },
        {   //row 1
            {0.2f, 0.2f, 0.2f},
            {0.2f, 0.2f, 0.2f},
            {0f, 0f, 0.2f},
            {0f, 0.2f, 0.2f},
            {0f, 0.4f, 0.2f},
            {0f, 0.6f, 0.2f},
            {0f, 0.8f, 0.2f},
            {0f, 1f, 0.2f},
            {0.2f, 0f, 0.2f},
            {0.2f, 0.2f, 0.2f},
            {0.2f, 0.4f, 0.2f},
            {0.2f, 0.6f, 0.2f},
            {0.2f, 0.8f, 0.2f},
            {0.2f, 1f, 0.2f},
            {0.4f, 0f, 0.2f},
            {0.4f, 0.2f, 0.2f},
            {0.4f, 0.4f, 0.2f},
            {0.4f, 0.6f, 0.2f},
            {0.4f, 0.8f, 0.2f},
            {0.4f, 1f, 0.2f}
        },
        {   //row 2
            {0.4f, 0.4f, 0.4f},
            {0.4f, 0.4f, 0.4f},
            {0f, 0f, 0.4f},
            {0f, 0.2f, 0.4f},
            {0f, 0.4f, 0.4f},
            {0f, 0.6f, 0.4f},
            {0f, 0.8f, 0.4f},
            {0f, 1f, 0.4f},
            {0.2f, 0f, 0.4f},
            {0.2f, 0.2f, 0.4f},
            {0.2f, 0.4f, 0.4f},
            {0.2f, 0.6f, 0.4f},
            {0.2f, 0.8f, 0.4f},
            {0.2f, 1f, 0.4f},
            {0.4f, 0f, 0.4f},
            {0.4f, 0.2f, 0.4f},
            {0.4f, 0.4f, 0.4f},
            {0.4f, 0.6f, 0.4f},
            {0.4f, 0.8f, 0.4f},
            {0.4f, 1f, 0.4f},
        },
        {   //row 3
            {0.6f, 0.6f, 0.6f},
            {0.6f, 0.6f, 0.6f},
            {0f, 0f, 0.6f},
            {0f, 0.2f, 0.6f},
            {0f, 0.4f, 0.6f},
            {0f, 0.6f, 0.6f},
            {0f, 0.8f, 0.6f},
            {0f, 1f, 0.6f},
            {0.2f, 0f, 0.6f},
            {0.2f, 0.2f, 0.6f},
            {0.2f, 0.4f, 0.6f},
            {0.2f, 0.6f, 0.6f},
            {0.2f, 0.8f, 0.6f},
            {0.2f, 1f, 0.6f},
            {0.4f, 0f, 0.6f},
            {0.4f, 0.2f, 0.6f},
            {0.4f, 0.4f, 0.6f},
            {0.4f, 0.6f, 0.6f},
            {0.4f, 0.8f, 0.6f},
            {0.4f, 1f, 0.6f},
        },
        {   //row 4
            {0.8f, 0.8f, 0.8f},
            {0.8f, 0.8f, 0.8f},
            {0f, 0f, 0.8f},
            {0f, 0.2f, 0.8f},
            {0f, 0.4f, 0.8f},
            {0f, 0.6f, 0.8f},
            {0f, 0.8f, 0.8f},
            {0f, 1f, 0.8f},
            {0.2f, 0f, 0.8f},
            {0.2f, 0.2f, 0.8f},
            {0.2f, 0.4f, 0.8f},
            {0.2f, 0.6f, 0.8f},
            {0.2f, 0.8f, 0.8f},
            {0.2f, 1f, 0.8f},
            {0.4f, 0f, 0.8f},
            {0.4f, 0.2f, 0.8f},
            {0.4f, 0.4f, 0.8f},
            {0.4f, 0.6f, 0.8f},
            {0.4f, 0.8f, 0.8f},
            {0.4f, 1f, 0.8f},
        },
        {   //row 5
            {1f, 1f, 1f},
            {1f, 1f, 1f},
            {0f, 0f, 1f},
            {0f, 0.2f, 1f},
            {0f, 0.4f, 1f},
            {0f, 0.6f, 1f},
            {0f, 0.8f, 1f},
            {0f, 1f, 1f},
            {0.2f, 0f, 1f},
            {0.2f, 0.2f, 1f},
            {0.2f, 0.4f, 1f},
            {0.2f, 0.6f, 1f},
            {0.2f, 0.8f, 1f},
            {0.2f, 1f, 1f},
            {0.4f, 0f, 1f},
            {0.4f, 0.2f, 1f},
            {0.4f, 0.4f, 1f},
            {0.4f, 0.6f, 1f},
            {0.4f, 0.8f, 1f},
            {0.4f, 1f, 1f},
        },
        {   //row 6
            {1f, 0f, 0f},
            {1f, 0f, 0f},
            {0.6f, 0f, 0f},
            {0.6f, 0.2f, 0f},
            {0.6f, 0.4f, 0f},
            {0.6f, 0.6f, 0f},
            {0.6f, 0.8f, 0f},
            {0.6f, 1f, 0f},
            {0.8f, 0f, 0f},
            {0.8f, 0.2f, 0f},
            {0.8f, 0.4f, 0f},
            {0.8f, 0.6f, 0f},
            {0.8f, 0.8f, 0f},
            {0.8f, 1f, 0f},
            {1f, 0f, 0f},
            {1f, 0.2f, 0f},
            {1f, 0.4f, 0f},
            {1f, 0.6f, 0f},
            {1f, 0.8f, 0f},
            {1f, 1f, 0f},
        },
        {   //row 7
            {0f, 1f, 0f},
            {0f, 1f, 0f},
            {0.6f, 0f, 0.2f},
            {0.6f, 0.2f, 0.2f},
            {0.6f, 0.4f, 0.2f},
            {0.6f, 0.6f, 0.2f},
            {0.6f, 0.8f, 0.2f},
            {0.6f, 1f, 0.2f},
            {0.8f, 0f, 0.2f},
            {0.8f, 0.2f, 0.2f},
            {0.8f, 0.4f, 0.2f},
            {0.8f, 0.6f, 0.2f},
            {0.8f, 0.8f, 0.2f},
            {0.8f, 1f, 0.2f},
            {1f, 0f, 0.2f},
            {1f, 0.2f, 0.2f},
            {1f, 0.4f, 0.2f},
            {1f, 0.6f, 0.2f},
            {1f, 0.8f, 0.2f},
            {1f, 1f, 0.2f},
        },
        {   //row 8
            {0f, 0f, 1f},
            {0f, 0f, 1f},
            {0.6f, 0f, 0.4f},
            {0.6f, 0.2f, 0.4f},
            {0.6f, 0.4f, 0.4f},
            {0.6f, 0.6f, 0.4f},
            {0.6f, 0.8f, 0.4f},
            {0.6f, 1f, 0.4f},
            {0.8f, 0f, 0.4f},
            {0.8f, 0.2f, 0.4f},
            {0.8f, 0.4f, 0.4f},
            {0.8f, 0.6f, 0.4f},
            {0.8f, 0.8f, 0.4f},
            {0.8f, 1f, 0.4f},
            {1f, 0f, 0.4f},
            {1f, 0.2f, 0.4f},
            {1f, 0.4f, 0.4f},
            {1f, 0.6f, 0.4f},
            {1f, 0.8f, 0.4f},
            {1f, 1f, 0.4f},
        },
        {   //row 9
            {1f, 1f, 0f},
            {1f, 1f, 0f},
            {0.6f, 0f, 0.6f},
            {0.6f, 0.2f, 0.6f},
            {0.6f, 0.4f, 0.6f},
            {0.6f, 0.6f, 0.6f},
            {0.6f, 0.8f, 0.6f},
            {0.6f, 1f, 0.6f},
            {0.8f, 0f, 0.6f},
            {0.8f, 0.2f, 0.6f},
            {0.8f, 0.4f, 0.6f},
            {0.8f, 0.6f, 0.6f},
            {0.8f, 0.8f, 0.6f},
            {0.8f, 1f, 0.6f},
            {1f, 0f, 0.6f},
            {1f, 0.2f, 0.6f},
            {1f, 0.4f, 0.6f},
            {1f, 0.6f, 0.6f},
            {1f, 0.8f, 0.6f},
            {1f, 1f, 0.6f},
        },
        {   //row 10
            {0f, 1f, 1f},
            {0f, 1f, 1f},
            {0.6f, 0f, 0.8f},
            {0.6f, 0.2f, 0.8f},
            {0.6f, 0.4f, 0.8f},
            {0.6f, 0.6f, 0.8f},
            {0.6f, 0.8f, 0.8f},
            {0.6f, 1f, 0.8f},
            {0.8f, 0f, 0.8f},
            {0.8f, 0.2f, 0.8f},
            {0.8f, 0.4f, 0.8f},
            {0.8f, 0.6f, 0.8f},
            {0.8f, 0.8f, 0.8f},
            {0.8f, 1f, 0.8f},
            {1f, 0f, 0.8f},
            {1f, 0.2f, 0.8f},
            {1f, 0.4f, 0.8f},
            {1f, 0.6f, 0.8f},
            {1f, 0.8f, 0.8f},
            {1f, 1f, 0.8f},
        },
        {   //row 11
            {1f, 0.0f, 1f},
            {1f, 0.0f, 1f},
            {0.6f, 0f, 1f},
            {0.6f, 0.2f, 1f},
            {0.6f, 0.4f, 1f},
            {0.6f, 0.6f, 1f},
            {0.6f, 0.8f, 1f},
            {0.6f, 1f, 1f},
            {0.8f, 0f, 1f},
            {0.8f, 0.2f, 1f},
            {0.8f, 0.4f, 1f},
            {0.8f, 0.6f, 1f},
            {0.8f, 0.8f, 1f},
            {0.8f, 1f, 1f},
            {1f, 0f, 1f},
            {1f, 0.2f, 1f},
            {1f, 0.4f, 1f},
            {1f, 0.6f, 1f},
            {1f, 0.8f, 1f},
            {1f, 1f, 1f}
        }  
    }
    ;
    /// <summary>
    /// While a finger is down, touch picking repeats every frame, so dragging over the
    /// selector keeps updating the colour. The mouse path reacts only to the press.
    /// </summary>
    void Update()
    {
        // Return acts the same as the OK object.
        if (Util.KeyPressed(KeyCode.Return))
            clickOk();
        if (Input.touchCount > 0) {
            Camera mainCamera = Camera.main;
            Ray touchRay;
            // Only the first touch is used. Physics.Raycast reports only the nearest collider, so
            // OK or the selector matches only when nothing else is in front of it.
            Touch touch = Input.GetTouch(0);
            touchRay = mainCamera.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if (Physics.Raycast(touchRay, out hit)) {
                if (hit.collider.Equals(botao_ok.GetComponent<Collider>())) 
                    clickOk();
                if (hit.collider.Equals(seletor_cores.GetComponent<Collider>()))
                    hitRay(touchRay, hit);
            }
        }
        // GetMouseButtonDown is true only on the frame of the press, so this path picks once;
        // continued dragging is handled by OnMouseOver.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.Equals(botao_ok.GetComponent<Collider>()))
                    clickOk();
                if (hit.collider.Equals(seletor_cores.GetComponent<Collider>()))
                    hitRay(ray, hit);
            }
        }
    }
    void clickOk()
    {
        // Saving comes before the scene change, while this scene's material still holds the chosen
        // colour.
        gravaPreferenciaCor();
        menu_goto_cene.go(level);
    }

    void hitRay(Ray ray, RaycastHit hit)
    {
        int i;
        int j;

        // u is scaled to 20 columns and v is flipped onto 12 rows, since v grows upward. For u
        // 0.53 and v 0.9, i = (int)10.6 = 10 and j = (int)(12 - 10.8) = 1, which gives row 1,
        // column 10. u = 1 gives 20 and v = 0 gives 12, which the clamps below pull to 19 and 11.
        i = (int)(hit.textureCoord.x * 20);
        j = (int)(12f - (hit.textureCoord.y * 12f));
        // textureCoord is filled only for a MeshCollider hit; other colliders give (0, 0), which
        // maps to row 11, column 0.
        if (i < 0)
            i = 0;
        if (i > 19)
            i = 19;
        if (j < 0)
            j = 0;
        if (j > 11)
            j = 11;
        // The pick updates Principal and the material at once, but it is saved only through
        // clickOk.
        Color color = new Color(matrizCores[j, i, 0], matrizCores[j, i, 1], matrizCores[j, i, 2]);
        Principal.corPrincipal = color;
        this.carro.SetColor("_Color", color);
    }

    private void OnMouseOver()
    {
        // Runs on each frame the cursor is over this collider while the press lasts; the raycast
        // result goes to hitRay without checking which collider was hit.
        if (mouseIsDown == true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit))
                hitRay(ray, hit);
        }
    }

    void OnGUI()
    {
        Rect pixelRect = Camera.main.pixelRect;
        // The layout scales with view height over 597. At 1194 px the factor is 2, so the field is
        // 836 by 68, offset by (-84, -264) from the view centre, with font size 50.
        float x = pixelRect.height / 597f;

        Rect position = new Rect( pixelRect.center.x - 42 * x, pixelRect.center.y - 132 * x, 418 * x, 34 * x);
        // This is the skin's shared text field style, so the font size set here also applies to
        // other text fields drawn with the skin.
        GUIStyle guiStyle = GUI.skin.textField;
        guiStyle.fontSize = (int)(25 * x );

        // The same scaled value caps the name length at 25 characters for a 597 px view; the
        // edited text is written to Principal on every OnGUI pass.
        Principal.nomePrincipal = GUI.TextField(position, Principal.nomePrincipal, (int)(25 * x ), guiStyle);
    }
}
