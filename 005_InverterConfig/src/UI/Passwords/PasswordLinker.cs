/*
 * Keeps password boxes in an ordered chain so focus can move to the next or previous box and a
 * split password can be spread over them in chain order.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace InverterConfig.UI.Passwords
{
    public class PasswordLinker
    {
        public PasswordLinker()
        {
            Nodes = new LinkedList<PasswordBox>();
        }

        public LinkedList<PasswordBox> Nodes { get; set; }

        public void FocusNext(PasswordBox pwdBox)
        {
            // Find returns null for a box that is not in Nodes, so pwdBox must already be linked.
            var node = Nodes.Find(pwdBox);
            if (node.Next != null)
            {
                node.Next.Value.Focus();
            }
        }

        public void FocusPrevious(PasswordBox pwdBox)
        {
            var node = Nodes.Find(pwdBox);
            if (node.Previous != null)
            {
                node.Previous.Value.SetSelection(node.Previous.Value.Password.Length, 0);
                node.Previous.Value.Focus();
            }
        }

        public void AssignFullPassword(string[] splitPwd)
        {
            int counter = 0;
            // Stops when either the boxes or the pieces run out: three boxes and five pieces fill
            // all three boxes, while two pieces change only the first two boxes.
            for (LinkedListNode<PasswordBox> pwdBoxNode = Nodes.First; pwdBoxNode != null && splitPwd.Length > counter; pwdBoxNode = pwdBoxNode.Next)
            {
                pwdBoxNode.Value.Password = splitPwd[counter++];
            }
        }
    }
}
