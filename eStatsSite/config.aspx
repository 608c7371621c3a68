<%@ Page Language="C#" Inherits="frmConfig" %>
<%@ Register Src="menu.ascx" TagName="menu" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>eStats Xtreme :: Configuration</title>
    <script type="text/javascript" src="scripts/scripts.js"></script>
    <link href="styles/main.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="frmAdminArea" runat="server">
        <uc1:menu ID="Menu1" runat="server" EnableViewState="false" />
        <div id="contents">
            <div class="content-title">
                Configuration</div>
            <table>
                <tr>
                    <td>Database:</td>
                    <td><asp:Label ID="lblDatabase" runat="server"></asp:Label></td>
                </tr>
                <tr>
                    <td>SMTP Host:</td>
                    <td><asp:TextBox ID="txtSmtp" runat="server" Width="200px"></asp:TextBox></td>
                </tr>
                <tr>
                    <td>SMTP User:</td>
                    <td><asp:TextBox ID="txtUsername" runat="server" Width="200px"></asp:TextBox></td>
                </tr>
                <tr>
                    <td>SMTP Password:</td>
                    <td><asp:TextBox ID="txtSmtpPwd" runat="server" Width="200px"></asp:TextBox></td>
                </tr>
                <tr>
                    <td>Sender E-mail:</td>
                    <td><asp:TextBox ID="txtAdminEmail" runat="server" Width="200px"></asp:TextBox></td>
                </tr>
                <tr>
                    <td>Admin Password:</td>
                    <td>
                        <asp:TextBox ID="txtPassword" runat="server" Width="200px"></asp:TextBox>
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" Display="None" ErrorMessage="Admin Password Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                </tr>
                <tr>
                    <td>Processing Time:</td>
                    <td>
                        <asp:DropDownList ID="ddlHours" runat="server">
                            <asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem>
                            <asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem>
                            <asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem>
                            <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
                        </asp:DropDownList> :
                        <asp:DropDownList ID="ddlMins" runat="server">
                            <asp:ListItem>00</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem>
                            <asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem>
                            <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem>
                            <asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem>
                            <asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem>
                            <asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem>
                            <asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem><asp:ListItem>32</asp:ListItem><asp:ListItem>33</asp:ListItem><asp:ListItem>34</asp:ListItem>
                            <asp:ListItem>35</asp:ListItem><asp:ListItem>36</asp:ListItem><asp:ListItem>37</asp:ListItem><asp:ListItem>38</asp:ListItem><asp:ListItem>39</asp:ListItem>
                            <asp:ListItem>40</asp:ListItem><asp:ListItem>41</asp:ListItem><asp:ListItem>42</asp:ListItem><asp:ListItem>43</asp:ListItem><asp:ListItem>44</asp:ListItem>
                            <asp:ListItem>45</asp:ListItem><asp:ListItem>46</asp:ListItem><asp:ListItem>47</asp:ListItem><asp:ListItem>48</asp:ListItem><asp:ListItem>49</asp:ListItem>
                            <asp:ListItem>50</asp:ListItem><asp:ListItem>51</asp:ListItem><asp:ListItem>52</asp:ListItem><asp:ListItem>53</asp:ListItem><asp:ListItem>54</asp:ListItem>
                            <asp:ListItem>55</asp:ListItem><asp:ListItem>56</asp:ListItem><asp:ListItem>57</asp:ListItem><asp:ListItem>58</asp:ListItem><asp:ListItem>59</asp:ListItem>
                        </asp:DropDownList>
                        <asp:DropDownList ID="ddlPeriod" runat="server">
                            <asp:ListItem>AM</asp:ListItem><asp:ListItem>PM</asp:ListItem>
                        </asp:DropDownList></td>
                </tr>
                <tr>
                    <td></td>
                    <td>
                        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnSave_Click" />
                        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="False" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnCancel_Click" />
                    </td>
                </tr>
            </table>
        </div>
        <uc2:footer ID="Footer1" runat="server" EnableViewState="false" />
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
    </form>
</body>
</html>
