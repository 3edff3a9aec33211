/*
 * A Unity test panel that builds a list of weighted string items from input fields, draws one item
 * with ProbabilityItemSelector.Select, or draws many times and tallies each value. Start wires the
 * buttons, and every handler works on the shared _items list.
 */
using System.Linq;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class RandomTest : MonoBehaviour
{
    public Button _Add;
    public Button _Select;
    public Button _Repeat;
    public Button _Clear;

    public InputField _Property;
    public InputField _Probability;
    public InputField _Repetitions;

    public Text _ListDesc;
    public Text _ItemDesc;

    private readonly System.Collections.Generic.List<ProbabilityItem<string>> _items = new System.Collections.Generic.List<ProbabilityItem<string>>();

    // Use this for initialization
    void Start()
    {
        _Add.onClick.AddListener(Add);
        _Select.onClick.AddListener(Select);
        _Repeat.onClick.AddListener(Test);
        // Clear empties the list and its display but leaves _ItemDesc showing the last result.
        _Clear.onClick.AddListener(() =>
        {
            _items.Clear();
            _ListDesc.text = string.Empty;
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Add()
    {
        // double.Parse throws on non-numeric text, so nothing is added then.
        var item = new ProbabilityItem<string>
        {
            Value = _Property.text,
            Probability = double.Parse(_Probability.text),
        };
        _items.Add(item);

        // The whole list text is rebuilt after each add.
        _ListDesc.text = string.Empty;
        foreach (var i in _items)
        {
            _ListDesc.text += ToString(i) + "\n";
        }
    }

    private void Select()
    {
        _ItemDesc.text = string.Empty;
        _ItemDesc.text = ToString(ProbabilityItemSelector.Select<string>(_items.ToArray()));
    }

    private string ToString<T>(ProbabilityItem<T> item)
    {
        return string.Format("[{0},{1}]", item.Probability, item.Value);
    }

    private void Test()
    {
        // Counts are keyed by distinct value, so duplicate values share one count, and each starts
        // at 0.
        var result = _items.Select(item => item.Value).Distinct().ToDictionary(value => value, value => 0);
        // Zero or negative repetitions leave every count at 0.
        var times = int.Parse(_Repetitions.text);
        for (int i = 0; i < times; i++)
        {
            var item = ProbabilityItemSelector.Select(_items.ToArray());
            result[item.Value]++;
        }

        _ItemDesc.text = string.Empty;
        // Two values over 10 draws might show as "a = 7,b = 3".
        _ItemDesc.text = string.Join(",", result.Select(pair => KeyFormat(pair)).ToArray());
    }

    private string KeyFormat(System.Collections.Generic.KeyValuePair<string, int> x)
    {
        return x.Key + " = " + x.Value;
    }
}
