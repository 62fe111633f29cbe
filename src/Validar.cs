/*
 * Static Format methods cut a double to a set number of decimals and return it as text. Instance
 * methods check input strings: CPF and CNPJ through their two mod-11 check digits, and dates,
 * amounts, phone numbers and e-mail addresses through length and allowed characters. ValidaCPF and
 * ValidaCNPJ call ValidaNumero for their digits-only test, which is why they are instance methods.
 * No state is kept. Each check returns false for bad input, while a null string throws at its
 * first member access.
 */
using System;

namespace ZALVERIX
{
    public class Validar
    {
        public Validar() { }

        //Formata um número com duas casas decimais
        public static String Format(double d)
        {
            // Rounded to 9 places before the floor, so 0.29 * 100 (28.999... in binary) keeps its cent.
            return (Math.Floor(Math.Round(d * 100, 9)) / 100).ToString("F2");
        }

        //Formata um número com a quantidade de casas decimais informada
        public static String Format(double d, int casasDecimais)
        {
            // Digits are cut, not rounded. For Format(2.679, 2), fator is 100, 267.9 floors to
            // 267, and the result is 2.67. Floor moves negatives down, so -1.234 gives -1.24.
            // ToString uses the current culture, so the separator may be a comma.
            int fator = (int)Math.Pow(10, casasDecimais);
            return (Math.Floor(Math.Round(d * fator, 9)) / fator).ToString("F" + casasDecimais);
        }

        //CPF
        public bool ValidaCPF(String cpf)
        {
            // The ten repeated-digit numbers are turned away because each of them satisfies both
            // check-digit equations. For example, 111111111 sums to 54, and 54 % 11 is 10, which
            // yields the digit 1.
            if (cpf.Length != 11 || !ValidaNumero(cpf) || cpf == "00000000000" || cpf == "11111111111" || cpf == "22222222222" || cpf == "33333333333" || cpf == "44444444444" || cpf == "55555555555" || cpf == "66666666666" || cpf == "77777777777" || cpf == "88888888888" || cpf == "99999999999")
            {
                return false;
            }

            int soma = 0;
            int verificador;

            // Weights run from 10 down to 2 over the first nine digits. For 111444777 the sum is
            // 162, and 162 % 11 is 8, so the tenth digit must be 11 - 8 = 3.
            for (int i = 0; i < 9; i++)
            {
                //converte para inteiro o valor
                //multiplica o valor pala seq (10-i)
                soma += Convert.ToInt32(cpf.Substring(i, 1)) * (10 - i);
            }

            //subtrai 11 pelo resto da div
            verificador = 11 - soma % 11;
            //se for 10 ou 11 atribui 0
            if (verificador == 10 || verificador == 11)
            {
                // Remainders of 1 and 0 give 10 and 11, which are not single digits, so the check
                // digit becomes 0.
                verificador = 0;
            }
            //se for difent do dig verificador retorna falso
            if (verificador != Convert.ToInt32(cpf.Substring(9, 1)))
            {
                return false;
            }

            //zera o verificador
            soma = 0;

            // The second check covers ten digits, including the one just verified, with weights 11
            // down to 2. For 1114447773 the sum is 204 and the remainder is 6, so the last digit
            // must be 5, and 11144477735 passes.
            for (int i = 0; i < 10; i++)
            {
                soma += Convert.ToInt32(cpf.Substring(i, 1)) * (11 - i);
            }

            verificador = 11 - soma % 11;
            if (verificador == 10 || verificador == 11)
            {
                verificador = 0;
            }
            if (verificador != Convert.ToInt32(cpf.Substring(10, 1)))
            {
                return false;
            }

            return true;
        }

        //CNPJ
        public bool ValidaCNPJ(String cnpj)
        {
            // As in the CPF, repeated-digit numbers (all zeros passes the maths) are turned away.
            if (cnpj.Length != 14 || !ValidaNumero(cnpj) || cnpj == new String(cnpj[0], 14))
            {
                return false;
            }

            int soma = 0;
            // peso is used and then decremented, and it resets to 9 once it reaches 1. The twelve
            // digits are therefore weighted 5,4,3,2,9,8,7,6,5,4,3,2.
            int peso = 5;
            int digito, digitoCalculado1, digitoCalculado2, digitoInformado1, digitoInformado2;
            bool primeiroCorreto, segundoCorreto;

            for (int i = 0; i < 12; i++)
            {
                soma += Convert.ToInt32(cnpj.Substring(i, 1)) * peso--;
                if (peso == 1)
                {
                    peso = 9;
                }
            }
            digito = 11 - soma % 11;
            // Greater-or-equal to 10 covers the remainders 1 and 0, as in the CPF check.
            if (digito >= 10)
            {
                digito = 0;
            }
            digitoCalculado1 = digito;

            soma = 0;
            // Starting at 6 over thirteen digits gives the weights 6,5,4,3,2,9,8,7,6,5,4,3,2. The
            // thirteenth digit is the supplied one, and if it differs from digitoCalculado1 the
            // first test already fails.
            peso = 6;
            for (int i = 0; i < 13; i++)
            {
                soma += Convert.ToInt32(cnpj.Substring(i, 1)) * peso--;
                if (peso == 1)
                {
                    peso = 9;
                }
            }
            digito = 11 - soma % 11;
            if (digito >= 10)
            {
                digito = 0;
            }
            digitoCalculado2 = digito;

            digitoInformado1 = Convert.ToInt32(cnpj.Substring(12, 1));
            primeiroCorreto = digitoCalculado1 == digitoInformado1;
            digitoInformado2 = Convert.ToInt32(cnpj.Substring(13, 1));
            segundoCorreto = digitoCalculado2 == digitoInformado2;

            // Both digits are computed before this test, so one mismatch in either position is
            // enough to return false.
            if (primeiroCorreto & segundoCorreto)
            {
                return true;
            }

            return false;
        }

        //Data
        public bool ValidaDatas(String data)
        {
            // Only the length of 10 and the characters 0-9 and '/' are tested. Slash positions and
            // day or month values play no part.
            if (data.Length != 10)
            {
                return false;
            }

            string caracOK = "0123456789/";
            bool caracOKActual = true;
            foreach (char c in data)
            {
                if (caracOK.IndexOf(c) < 0)
                {
                    caracOKActual = false;
                    break;
                }
            }

            return caracOKActual;
        }

        //Valores em números para saber se foi digitado apenas números no campo de Processo
        public bool ValidaValores1(String num)
        {
            if (num.Length < 1)
            {
                return false;
            }

            // Digits, '.', '-' and '/' are accepted in any order and in any number. An empty
            // string fails, but a lone '-' passes.
            string caracOK = "1234567890.-/";
            bool caracOKActual = true;
            foreach (char c in num)
            {
                if (caracOK.IndexOf(c) < 0)
                {
                    caracOKActual = false;
                    break;
                }
            }

            return caracOKActual;
        }

        //Valores em números
        public bool ValidaValores(String num)
        {
            if (num.Length < 1)
            {
                return false;
            }

            // Both ',' and '.' are accepted with no limit on how many, so '1,2.3' passes. Only an
            // empty string or a character outside the set fails.
            string caracOK = "1234567890,.";
            bool caracOKActual = true;
            foreach (char c in num)
            {
                if (caracOK.IndexOf(c) < 0)
                {
                    caracOKActual = false;
                    break;
                }
            }

            return caracOKActual;
        }

        //Números
        public bool ValidaNumero(String num)
        {
            if (num.Length < 1)
            {
                return false;
            }

            // Only the ASCII digits 0-9 count. A sign, a space or any other character makes the
            // result false.
            string caracOK = "1234567890";
            bool caracOKActual = true;
            foreach (char c in num)
            {
                if (caracOK.IndexOf(c) < 0)
                {
                    caracOKActual = false;
                    break;
                }
            }

            return caracOKActual;
        }

        //Telefone
        public bool ValidaFone(String fone)
        {
            // At least eight characters are required, drawn only from digits, '(', ')' and '-'. A
            // space or '+' makes the result false.
            if (fone.Length < 8)
            {
                return false;
            }

            string caracOK = "1234567890()-";
            bool caracOKActual = true;
            foreach (char c in fone)
            {
                if (caracOK.IndexOf(c) < 0)
                {
                    caracOKActual = false;
                    break;
                }
            }

            return caracOKActual;
        }

        //E-mail
        public bool ValidaEmail(String email)
        {
            bool emailCorreto = false;

            // ponto1 > 0 requires at least one character before the first '@'. A missing '@' gives
            // -1, and so does an '@' at index 0 fail.
            int ponto1 = email.IndexOf('@');
            if (ponto1 > 0)
            {
                int ponto2 = email.IndexOf('.', ponto1);
                if (ponto2 - 1 > ponto1 && ponto2 + 1 < email.Length && email.Substring(ponto2 + 1, 1) != ".")
                {
                    emailCorreto = true;
                }
            }

            return emailCorreto;
        }

    }
}
