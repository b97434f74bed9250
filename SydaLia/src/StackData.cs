using System;


namespace SydaLia
{
    /// <summary>
    /// puxa os 10 ultimos comandos recebidos, que chegam dos enviamentos dos comandos por exemplo
    /// </summary>
    public class StackData
    {
    
        /// <summary>
        /// contem os 10 ultimos comandos recebidos
        /// </summary>
        string[] data;

        /// <summary>
        /// valor do indice atual na criação
        /// </summary>
        int index = 0;

        /// <summary>
        /// velor cheio do indice de dados
        /// </summary>
        int len = 0;

        /// <summary>
        /// valor buffer dos 10 ultimos comandos
        /// </summary>
        int bufferLen = 10;

        /// <summary>
        /// controlar o arranjamento dos dados
        /// </summary>
        bool arranging = false;

        /// <summary>
        /// inicializa o buffer com o tamanho indicado
        /// </summary>
        /// <param name="length"> tamanho dos comandos recebidos</param>
        public StackData(int length)
        {
            len = Math.Max(length, bufferLen + 1);
            data = new string[len];
        }

        /// <summary>
        /// adiciona a nova linha de comando
        /// </summary>
        /// <param name="dataToAdd"> novo dado</param>
        public void add(string dataToAdd)
        {
            
            data[index] = dataToAdd;
            index++;

            if (index == len) arrangeData();
        }

        /// <summary>
        /// rodar e limpar os dados
        /// </summary>
        private void arrangeData()
        {
            if (index > bufferLen)
            {
                for (int i = 0; i < bufferLen; i++)
                {
                    data[i] = data[index - bufferLen + i];

                }
                index = bufferLen;
            }

        }

        /// <summary>
        /// percorrer a lista cronologica de dados
        /// </summary>
        /// <param name="lasts">numero de dados que deseja percorrer</param>
        /// <returns> o valor do comando pedido </returns>
        public string getLasts(int lasts)
        {
            if (arranging == false)
            {

                if (lasts > bufferLen) lasts = bufferLen; ;
                if (lasts > index || lasts < 1) return "";
                return data[index - lasts];
            }
            else return "";
        }

        /// <summary>
        /// para achar a chave isolada que o edid copia-se
        /// </summary>
        /// <returns>captura o edid recebido</returns>
        public string getEdid()
        {
            string buf = "";

            int firstGedid = -1;
            int lastGedid = 0;

            for (int i = index - 1; i > index - bufferLen && i >= 0; i--)
            {

                if (lastGedid == 0)
                {
                    if (data[i].Contains("@GEDID")) lastGedid = i;
                }
                else
                {

                    if (data[i].Contains("@GEDID"))
                    {
                        firstGedid = i;
                        break;
                    }
                }
            }

            if (lastGedid == 0 || firstGedid < 0) return "";


            for (int i = firstGedid + 1; i < lastGedid; i++)
            {
                buf += data[i];
            }


            return buf;
        }



    }
}
