public partial class ScriptCadastro
{
    /// <summary>
    /// Valid only for 11 ASCII digits whose last two match the check digits computed below.
    /// </summary>
    bool VerificarCPF(string cpf)
    {
        if (cpf.Length != 11)
        {
            return false;
        }

        foreach (char c in cpf)
        {
            if (c < '0' || c > '9')
            {
                return false;
            }
        }

        for (int digito = 9; digito < 11; digito++)
        {
            int soma = 0;
            for (int i = 0; i < digito; i++)
            {
                // Weights run from digito+1 down to 2 over the digits before position digito.
                soma += (cpf[i] - '0') * (digito + 1 - i);
            }

            int resto = soma % 11;
            // A sum of 105 leaves 6 and expects 5; remainders 0 and 1 expect 0.
            int verificador = resto < 2 ? 0 : 11 - resto;
            if (cpf[digito] - '0' != verificador)
            {
                return false;
            }
        }

        return true;
    }
}
