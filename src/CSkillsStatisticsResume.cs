/*
 * Shows skill bars. ActualizarPanel stores one value and one name per bar. TurnOnPanel then swaps
 * the loading panel for the skills panel, zeroes every bar and, once the controller's intro
 * animation finishes, scales each bar to its value. ActualizarPanel must run before the bars are
 * configured, because Configure reads the dictionary it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSkillsStatisticsResume : MonoBehaviour
{
    public static CSkillsStatisticsResume Inst;

    public GameObject _habilidadesPanel;
    public GameObject _loadingPanel;

    public RectTransform[] _barras;
    public Text[] _skillsName;

    public Dictionary<int, float> _barValues;

    private void Awake()
    {
        Inst = this;
    }


    private void Start()
    {
        _habilidadesPanel.SetActive(false);
        _loadingPanel.SetActive(true);
    }

    public void TurnOnPanel(CLocalAuthentication _controller)
    {
        _habilidadesPanel.SetActive(true);
        _loadingPanel.SetActive(false);
        for (int i = 0; i < _barras.Length; i++)
        {
            Reset(i);
        }
        _controller.OverallAnimationIn(() =>
        {
            for (int i = 0; i < _barras.Length; i++)
            {
                Configure(i);
            }//for(int i = 0; i < _barras.Length; i++)
        });
    }//TurnOnPanel()

    
    
    public void ActualizarPanel(List<int> _valores)
    {
        Inst._barValues = new Dictionary<int, float>();
        // _valores needs one more entry than _skillsName, because index 0 is skipped; bar 0 takes
        // _valores[1], bar 1 takes _valores[2], and so on.
        for(int i = 0; i < _skillsName.Length; i++)
        {

            if (_barValues.ContainsKey(i))
            {
                _barValues[i] = _valores[i + 1];//La primera barra es el promedio que no se muestra en esta pagina
            }
            else
            {
                _barValues.Add(i, _valores[i + 1]);//La primera barra es el promedio que no se muestra en esta pagina
            }
            // Skill ids start at 1, so bar i shows the name of skill i + 1.
            SSkillData l_data = GlobalScenaryData.Inst._skillsData.Find(delegate (SSkillData a) { return a.Id == i + 1; });
            string l_text = l_data.Name;
            _skillsName[i].text = l_text;
        }
    }//ActualizarPanel()

    public void Configure(int _index)
    {
        float l_value = Inst._barValues[_index];
        if(l_value > 0)
        {
            // The x scale is animated toward the value clamped to 0..100; a zero or negative value
            // sets it to 0 at once.
            StartCoroutine(CCodeAnimations.LerpScale(() => {/*do nothing*/}, _barras[_index], _barras[_index].localScale, new Vector2(Mathf.Clamp(l_value, 0, 100), 1), 1, 0));
        }
        else
        {
            _barras[_index].localScale = new Vector2(0, 1);
        }
    }


    public void Reset(int _index)
    {
        _barras[_index].localScale = new Vector2(0, 1);
    }
}
