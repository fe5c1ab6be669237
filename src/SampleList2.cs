/*
 * Data row keyed by charaId, with a base path and labels.
 */
using System.Collections.Generic;

/// <summary>
/// サンプルリスト2の1行
/// </summary>
public class SampleList2
{
    public int               charaId;
    public string            listBasePath;
    public List<LabelStatus> labelList;
}
