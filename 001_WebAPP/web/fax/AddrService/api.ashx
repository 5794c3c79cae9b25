<%@ WebHandler Language="C#" Class="AddressBookService.AddressBookHandler" %>
