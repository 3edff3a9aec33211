/*
 * Shows a localized praise text on a random praise object on every second call. Call counting
 * restarts whenever the component is disabled.
 */
using System.Collections.Generic;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

public class PraisesScript : MonoBehaviour
{
    public PraiseScript[] _Praises;

    int m_praises;

    List<string> m_Praises = new List<string>() { "Awesome", "Great", "Cool!", "The Best" };

    private void OnDisable()
    {
        _Praises.ForEachWithindex((x, y) => x.gameObject.Deactivate());
        m_praises = 0;
    }

    public void Praise(float yPosition = 0)
    {
        if (_Praises.Length > 0 && m_praises % 2 == 0)
        {
            var praise = _Praises[Random.Range(0, _Praises.Length)];
            praise.transform.localPosition = new Vector3(0, yPosition, 0);
            // The key number runs from 1 to 15, because the integer Random.Range excludes its
            // upper bound.
            praise.Show(I2.Loc.ScriptLocalization.Get(string.Format("Praise/Praise_{0}", Random.Range(1, 16))));
        }

        m_praises++;
    }
}
