/*
 * Carries one mail row's label texts and its MstMail record.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailList {
    public string listBasePath;
    public List<LabelStatus> labelList;
    public MstMail mstMail;
}
