/*
 * User data request arguments carrying only a user id.
 */
#pragma warning disable 0649
public class SGetUserDataArgs {
    //SQLで使用されるID
    public string user_id;
}
