/*
 * Data row holding an id, a base path and its labels.
 */
using System.Collections.Generic;

/// <summary>
/// サンプルリスト1の1行
/// </summary>
public class SampleList1
{
    public int               listId;
    public string            listBasePath;
    public List<LabelStatus> labelList;
}
