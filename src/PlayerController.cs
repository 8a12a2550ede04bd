using UnityEngine;
public class PlayerController : MonoBehaviour {
	
	#region Private Member Variables
	private Animator animator;
	#endregion
	/// <summary>
	/// Animator state ids: each slot's idle state is odd, and its animation state is the next
	/// number, which animate relies on.
	/// </summary>
	private const int slot_0_idle=1;
	private const int slot_0_anim=2;
	private const int slot_1_idle=3;
	private const int slot_1_anim=4;
	private const int slot_2_idle=5;
	private const int slot_2_anim=6;
	private const int slot_3_idle=7;
	private const int slot_3_anim=8;
	//ESTRUTURA PARA LER COMANDOS
	public struct struct_parametros { // estrutura do comando a ser lido
		public int ac_max_1; // acoes tipo 1 ac_max_1 consumidor ; 2 (mayor igual) mayor q ; 0 ou 1 = igual
		public int ac_min_1; // acoes tipo 2 ac_max_1 igual ; 2 (mayor igual) menor que ; 0 = ate

		public int ac_atual_1; // acoes ATUAL
		public int ac_perc_1;
		public int ac_max_2; // maximo credito para acao 2
		public int ac_min_2; // minimo credito para acao 2
		public int ac_atual_2; // valor atual acoes 2

		public int ac_perc_2; // porcentagem de ocorrencia de acao 2
		public int ac_max_3; // maximo creditos para acao 3 
		public int ac_min_3; // minimo creditos para acao 3
		public int ac_atual_3; // valor atual acao 3

		public int ac_perc_3; // percentual ocorrencia de ac3
		public int perc_ret; // percetual de devolucao
		public int cai_bonus; // percentual de caida no modo bonus

		public int pr_entrada;
		public int pr_saida;
		public int noteiro;

		public int ac_jogadas;
		public int pr_entrada_p;

		public int pr_saida_p;
		public int pr_jog;
		public int pr_na;
		public int pr_nb;
		public int pr_nc;
		public int pr_nd;
		public int pr_ne;
		public int pr_nf;
		public int pr_ng;
		public int pr_jog_p;
		public int pr_aposta_p;
		public int pr_premic_p;
		public int pr_ult_ent_p;
        public int perc_ponto;
        public int valor_comido;
        public int sald_t_acum;
        public int sald_s_acum;
        public int valor_com1;
        public int ser_mst;
		}
	private int slotPos;
	public struct_parametros parametro; // parametros de configuracao
	private void le_parametros(){
		}
	// Use this for initialization
	private void Start () {
		parametro.pr_na = 0; // limpa premio na
		animator = GetComponent<Animator>();
	}
	/// <summary>
	/// num is expected to be an idle state id; animate then plays num+1.
	/// </summary>
	public void setSlot(int num){  // seta de acordo com o slot resgatado
		animator.SetInteger("state", num); // idle
		pos = num;
		slotPos = num;
	}
	public void animate(){ // animacao de acordo com o slot
		// Only changes pos; FixedUpdate applies it on the next physics step.
		pos = slotPos+1;
	}
	public float walkSpeed = 1f;
	private int pos=1;
	private void FixedUpdate () {
		// Reapplied every physics step, so a state set elsewhere, such as by changeState, is
		// overwritten by pos on the next step.
		animator.SetInteger("state", pos); // calling animation here
		}
	#region USER DEFINED FUNCTIONS
	/***********************************************************************************
	 * changeState(int state)
	 * Change Animation State as Desired
	 * state : State of Animation required
	 ***********************************************************************************/
	private void changeState(int state)
	{
		// Assigning state to "Animator"  
		animator.SetInteger("state", state);
	}
	
	/// <summary>
	/// Starts as "left", so the sprite is taken to face left when the scene loads.
	/// </summary>
	private string _currentDirection = "left";
	void OnCollisionEnter2D(Collision2D coll){
	}

	/// <summary>
	/// Rotates 180 degrees about Y only when the direction actually changes. Strings other than
	/// "right" or "left" are ignored.
	/// </summary>
	private void changeDirection(string direction){
		// Checks if with sprites current direction is the same as the new direction
		if (_currentDirection != direction)
		{
			// Check if direction is right and current directio is left
			if (direction == "right")
			{
				// Change Rotation of Sprite
				transform.Rotate(0f, 180f, 0f);
				
				// Change current direction to right
				_currentDirection = "right";
			}
			// Check if direction is left and current direction is right
			else if (direction == "left")
			{
				// Change Rotation of Sprite
				transform.Rotate(0f, -180f, 0f);
				
				// Change current direction to left
				_currentDirection = "left";				
			}
		}
	}
	#endregion
}
