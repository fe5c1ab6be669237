/*
 * Data row for one mail sent to user_id; System is imported for the DateTime creation time.
 */
using System;

/// <summary>
/// メール
/// </summary>
public class MstMail
{
    public int      mail_id;
    public string   user_id;
    public string   sender_user_id;
    public int      mail_kind;
    public int      mail_open_flg;
    public int      mail_delete_flg;
    public string   mail_title;
    public string   mail_text;
    public DateTime create_datetime;
}
