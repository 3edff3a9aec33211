/*
 * Keeps a TextMesh's colour in step with this component's color value, so animating that value
 * recolours the text; ExecuteInEditMode makes this run in the editor too. Start seeds color from
 * the text's current colour, and each Update copies color back to the text only when the two
 * differ.
 */
using UnityEngine;

[ExecuteInEditMode]
public partial class MeshAnimationAdapter : MonoBehaviour
{
    public Color color;

    private TextMesh textMesh;

    public MeshAnimationAdapter()
    {
        this.color = Color.white;
    }

    private void Start()
    {
        this.textMesh = base.GetComponent<TextMesh>();
        if (this.textMesh != null)
        {
            this.color = this.textMesh.color;
        }
    }

    private void Update()
    {
        this.DoUpdate();
    }

    private void DoUpdate()
    {
        if (this.textMesh != null && this.textMesh.color != this.color)
        {
            Color color = this.textMesh.color;
            Color color2 = this.color;
            if (color.r != color2.r || color.g != color2.g || color.b != color2.b || color.a != color2.a)
            {
                this.textMesh.color = this.color;
                return;
            }
        }
    }
}
