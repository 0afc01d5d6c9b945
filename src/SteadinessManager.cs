using UnityEngine;

/// <summary>
/// Computes a running variance of the distance between two transforms. Lower means a steadier hand.
/// </summary>
public class SteadinessManager : MonoBehaviour {

	public static SteadinessManager Inst;
	/*
	 * ESTIMACIÓN DE LA ESTAVILIDAD
	 *	Se busca un estimador r de la estabilidad s
	 *	r = E[s^2] - E[s]^2
	 *  donde E[x] representa en estimador de un valor
	 *	En nuestro caso consideramos que
	 *	s = distancia en el intervalo [n-1, n]
	 * 
	 * 
	 * PROCEDIMIENTO DE CÁLCULO EN TIEMPO REAL
	 * 	n = 0;
	 * 	media = 0;
	 * 	potencia = 0;
	 * 	para cada intervalo [n, n+1]
	 * 		n++
	 * 		d = valor estable
	 * 		medio = (d + (n-1) * medio) / n
	 * 		potencia = (d^2 + (n-1) * potencia) / n
	 * 		estimador = potencia - media^2
	 */

    public Transform                 _objeto1;
	public Transform				 _objeto2;
    public float _dist;
	private bool					 _activated;
	
	public float _steadinessEstimator;
	private float 				 		         _media;
	private float 				             _potencia;
	private int 				                  _n;

	public float _sMin;
	public float _sMax;

    private void Awake()
    {
        Inst = this;
    }

    public void ResumeSteadiness()
    {
		_activated = true;
    }

	public void PauseSteadiness()
	{
		_activated = false;
	}

	public void ResetSteadiness()
	{
        // Resets the reading that EstimatorSteadinessNormalized uses.
        _steadinessEstimator = 0;//Use with caution
        _n = 0;
        _media = 0;
        _potencia = 0;
    }

	public void StartSteadiness()
	{
		ResetSteadiness();
		ResumeSteadiness();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// One sample per frame, so the estimate is weighted by frame rate, not by time.
		if(_activated)
		{
			ProcesarMuestra();
		}
	}

	void ProcesarMuestra()
	{
			_n = _n + 1;
			_dist = Vector3.Distance(_objeto1.position, _objeto2.position);
			// Incremental mean: with n=2, mean 4 and distance 6, the new mean is (6+1*4)/2 = 5.
			_media = (_dist + (_n - 1) * _media) / _n;
			_potencia = (_dist * _dist + (_n - 1) * _potencia) / _n;
			// E[d²]-E[d]² can come out slightly negative from float rounding.
			_steadinessEstimator = _potencia - _media * _media;
	}//ProcesarMuestra()

	/// <summary>
	/// Maps the variance to 0..100, where lower variance gives a higher score. Dividing by the
	/// value at _sMin makes a variance of _sMin or below score 100.
	/// </summary>
	public int EstimatorSteadinessNormalized()
    {
		float l_value = 0;
		// Requires _sMax > _sMin. If they are equal, the division gives infinity.
		float l_a = 1 / (_sMax - _sMin);
		float l_b = (_sMin + _sMax) / 2;
		l_value = Sigmoide(-l_a * (_steadinessEstimator - l_b));
		l_value /= Sigmoide(-l_a * (_sMin - l_b));
		if(l_value > 1) l_value = 1;
		if(l_value < 0) l_value = 0;
		// Truncates, so 0.999 becomes 99.
		return (int) (l_value * 100);
	}

    private float Sigmoide(float x) {
        return 1 / (1 + Mathf.Exp(-x));
    }
}
