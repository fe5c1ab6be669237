/*
 * On start it spawns the "数日後" banner prefab under this object's parent and writes the end text
 * into the clear and bad-ending END banners. It also holds a helper that turns a number below 1000
 * into full-width digits by shifting each ASCII digit by a fixed code offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class endDay : MonoBehaviour
{
    /// <summary>
    /// 数日後バナーのプレハブ
    /// </summary>
    public GameObject dayTextOBJ;
    /// <summary>
    /// 数日後バナーの文字列
    /// </summary>
    public string dayText = "数日後";
    /// <summary>
    /// Endバナーの文字列
    /// </summary>
    public string endText = "END";
    /// <summary>
    /// 全角と半角の文字コードの差
    /// </summary>
    private const int ConvertionConstant = 65248;

    /// <summary>
    /// EndTextClear and EndTextBad are found with GameObject.Find, so both must be active in the
    /// scene when this runs, or GetComponent is called on null.
    /// </summary>
    void Start()
    {
        //Prefabを生成(数日後バナーの生成)
        GameObject prefab = Instantiate(dayTextOBJ, transform.parent);
        //数日後バナーの文字を設定する
        prefab.GetComponent<Text>().text = dayText;

        //endバナーに文字を設定する
        GameObject.Find("EndTextClear").GetComponent<Text>().text = endText;
        GameObject.Find("EndTextBad").GetComponent<Text>().text = endText;
    }

    /// <summary>
    /// 数値を全角に変換する
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    private string convertHalfToFull(int number)
    {
        string result;

        // Each branch splits the number into decimal digits and shifts every digit character by
        // ConvertionConstant into the full-width range.
        if (number < 10)
        {
            //０以上１０未満の時

            result = string.Empty + (char)(number.ToString()[0] + ConvertionConstant);
        }
        else if (number < 100)
        {
            //１０以上１００未満の時

            //分割
            int num1 = number / 10;
            int num2 = number % 10;

            // For example, 42 becomes digits 4 and 2, and '4' (52) + 65248 = 65300 gives '４', so
            // the result is "４２".
            result = string.Empty + (char)(num1.ToString()[0] + ConvertionConstant) + (char)(num2.ToString()[0] + ConvertionConstant);
        }
        //numが１０００未満の時
        else if(number < 1000)
        {
            //分割
            int num1 = number / 100;
            int num2 = number % 100 / 10;
            int num3 = number % 10;

            // 305 splits into 3, 0 and 5, giving "３０５".
            result = string.Empty + (char)(num1.ToString()[0] + ConvertionConstant) + (char)(num2.ToString()[0] + ConvertionConstant) + (char)(num3.ToString()[0] + ConvertionConstant);
        }
        else
        {
            result = "１";
        }
        return result;
    }
}
